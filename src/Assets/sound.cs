/*
 * Plays named sound clips when other code raises static request flags. Any code sets one of the
 * public static ints to a nonzero value. Update polls every flag each frame, calls Play with that
 * flag's clip name, and resets the flag to zero. Play loads the clip from Resources and hands it
 * to an AudioSource reserved for that name, adding the source to this GameObject the first time
 * the name is played.
 */
using UnityEngine;

public class sound : MonoBehaviour
{

    /// <summary>
    /// Any nonzero value counts as one request, whatever the number. The flags are static, so with
    /// several sound components the first whose Update runs consumes the request.
    /// </summary>
    public static int hitsound;
    public static int enemy;
    public static int jump;
    public static int ready;
    public static int hited;
    public static int passsound;
    public static int deadsound;
    public static int headsound;
    public static int GoTrigger;
    public static int button;
    /// <summary>
    /// Each clip name has its own source, so different sounds can overlap. A source stays null
    /// until its name is first played.
    /// </summary>
    private AudioSource source;
    private AudioSource source1;
    private AudioSource source2;
    private AudioSource source3;
    private AudioSource mainhited;
    private AudioSource passscore;
    private AudioSource deadscore;
    private AudioSource headhot;
    private AudioSource gos;
    private AudioSource buttons;

    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

        // Each block tests and then clears its flag. Requests for different sounds in the same
        // frame all play on separate sources. Repeated requests for one sound before the next
        // Update collapse into a single play.
        if (button != 0)
        {
            Play("button");
            button = 0;
        }

        if (GoTrigger != 0)
        {
            Play("go");
            GoTrigger = 0;
        }

        if (headsound != 0)
        {
            Play("headhot");
            headsound = 0;
        }
        if (passsound != 0)
        {
            Play("spass");
            passsound = 0;
        }
        if (deadsound != 0)
        {
            Play("sdead");
            deadsound = 0;
        }
        if (hitsound != 0)
        {
            Play("gunhit");
            hitsound = 0;
        }
        if (enemy != 0)
        {
            Play("Enemydead");
            enemy = 0;
        }
        if (jump != 0)
        {
            Play("jump");
            jump = 0;
        }
        if (ready != 0)
        {
            Play("ready");
            ready = 0;
        }
        if (hited != 0)
        {
            Play("hited");
            hited = 0;
        }
    }

    public void Play(string str)
    {

        // The clip is loaded from a Resources folder on every call, before the name is matched.
        AudioClip ac = Resources.Load(str, typeof(AudioClip)) as AudioClip;

        // Names are compared exactly and case-sensitively. A name that matches no branch still
        // loads a clip but plays nothing.
        if (str.Equals("gunhit"))
        {
            if (source == null)
            {
                // Later calls reuse this source. Playing the same name again restarts it instead
                // of layering a second copy.
                source = gameObject.AddComponent<AudioSource>();
            }
            source.transform.position = transform.position;
            source.clip = ac;
            source.Play();
        }

        if (str.Equals("Enemydead"))
        {
            if (source1 == null)
            {
                source1 = gameObject.AddComponent<AudioSource>();
            }
            source1.transform.position = transform.position;
            source1.clip = ac;
            source1.Play();
        }

        if (str.Equals("jump"))
        {
            if (source2 == null)
            {
                source2 = gameObject.AddComponent<AudioSource>();
            }
            source2.transform.position = transform.position;
            source2.clip = ac;
            source2.Play();
        }

        if (str.Equals("ready"))
        {
            if (source3 == null)
            {
                source3 = gameObject.AddComponent<AudioSource>();
            }
            source3.transform.position = transform.position;
            source3.clip = ac;
            source3.Play();
        }

        if (str.Equals("hited"))
        {
            if (mainhited == null)
            {
                mainhited = gameObject.AddComponent<AudioSource>();
            }
            mainhited.transform.position = transform.position;
            mainhited.clip = ac;
            mainhited.Play();
        }

        if (str.Equals("spass"))
        {
            if (passscore == null)
            {
                passscore = gameObject.AddComponent<AudioSource>();
            }
            passscore.transform.position = transform.position;
            passscore.clip = ac;
            passscore.Play();
        }

        if (str.Equals("sdead"))
        {
            if (deadscore == null)
            {
                deadscore = gameObject.AddComponent<AudioSource>();
            }
            deadscore.transform.position = transform.position;
            deadscore.clip = ac;
            deadscore.Play();
        }

        if (str.Equals("headhot"))
        {
            if (headhot == null)
            {
                headhot = gameObject.AddComponent<AudioSource>();
            }
            headhot.transform.position = transform.position;
            headhot.clip = ac;
            headhot.Play();
        }

        if (str.Equals("go"))
        {
            if (gos == null)
            {
                gos = gameObject.AddComponent<AudioSource>();
            }
            gos.transform.position = transform.position;
            gos.clip = ac;
            gos.Play();
        }

        if (str.Equals("button"))
        {
            if (buttons == null)
            {
                buttons = gameObject.AddComponent<AudioSource>();
            }
            buttons.transform.position = transform.position;
            buttons.clip = ac;
            buttons.Play();
        }

    }
}
