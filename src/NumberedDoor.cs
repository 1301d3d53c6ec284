/*
 * Runs a door terminal that opens when a player with enough keys touches its detector child, and
 * otherwise answers with a sound, a camera shake request and a jittering sign. Update treats the
 * player's presence as an edge: it raises the enter and exit events only when that presence
 * changes, and it checks the key count once per entry. Opening plays the animation, clears the
 * entity type, raises OnOpenDoor and shrinks the key-count sign away.
 */
using UnityEngine;
using System.Collections;

public class NumberedDoor : MonoBehaviour
{
    public delegate void ActionEvent();
    public event ActionEvent OnPlayerEnterTerminal;
    public event ActionEvent OnPlayerExitTerminal;
    public event ActionEvent OnOpenDoor;

    public int numKeysToOpen;
    DPEntity dpe;
    DPEntity dpeDetector;
    Animator anim;
    public bool opened;

    public AudioClip sfx;
    public AudioClip sfxAberta;
    AudioSource audio;
    SpriteRenderer spTxt;
    private bool playerEntered;
    TextMesh text;
    public bool Ativo = true;
    int state;
    public GameObject screenFlash;
    void Start()
    {
        audio = GetComponent<AudioSource>();
        dpe = GetComponent<DPEntity>();
        // The children "detect", "spriteMsg" and "spriteMsg/text" must exist, or these lookups
        // fail before the door is set up.
        dpeDetector = transform.Find("detect").GetComponent<DPEntity>();
        spTxt = transform.Find("spriteMsg").GetComponent<SpriteRenderer>();
        text = transform.Find("spriteMsg/text").GetComponent<TextMesh>();
        text.text = numKeysToOpen+"";
        anim = this.GetComponent<Animator>();
        // A door placed already opened runs the full OpenDoor path here, so OnOpenDoor fires
        // during Start and the sign fades out.
        if (opened)
            OpenDoor();
        else
            CloseDoor();
    }
    void OpenDoor()
    {
        opened = true;
        anim.Play("DoorOpen");
        // The type stays "level" only while the door is closed, and CloseDoor restores it.
        dpe.type = string.Empty;
        if (OnOpenDoor != null)
            OnOpenDoor();
        StartCoroutine(fadeout());
    }
    void CloseDoor()
    {
        spTxt.enabled = true;
        opened = false;
        anim.Play("DoorClose");
        dpe.type = "level";
    }
    IEnumerator fadeout()
    {
        float time = 0.2f;
        float timer = 0;
        Vector3 start = spTxt.transform.localPosition;
        Vector3 end = spTxt.transform.localPosition + new Vector3(0,32,0);
        while (timer <= time)
        {
            // perc runs from 1 down to 0 over 0.2 seconds. At timer 0.1 it is 0.5, so the sign is
            // at half size and 16 units above its start.
            float perc = 1 - Mathf.Clamp01(timer / time);
            spTxt.transform.localScale = new Vector3(perc, perc, 1);
            text.transform.localScale = new Vector3(perc, perc, 1);
            spTxt.transform.localPosition = Vector3.Lerp(end, start,perc);
            yield return null;
            timer += Time.deltaTime;
        }
        spTxt.transform.localScale= new Vector3(0, 0, 0);
        spTxt.enabled = false;
        text.text = string.Empty;
        yield return null;
    }
    void ErroQuantidade()
    {
        audio.PlayOneShot(sfx);
        StartCoroutine(shakeError());
    }
    IEnumerator shakeError()
    {
        Debug.Log("shake");
        shakeParams[0] = 0;
        shakeParams[1] = 1;
        shakeParams[2] = 0.2f;
        BaseBehavior.MySendMessage("DoShakeCamera", shakeParams, this);

        Vector3 s = spTxt.transform.localPosition;
        Vector3 a = spTxt.transform.localPosition + new Vector3(0, -3, 0);
        Vector3 b = spTxt.transform.localPosition + new Vector3(0, +3, 0);
        float t = 0;
        float tm = 0.5f;
        while (t < tm)
        {
            float perc = t / tm;
            spTxt.transform.localPosition = Vector3.Lerp(a, b, Tools.rand(perc));
            yield return null;
            t += Time.deltaTime;
        }
        // Puts the sign back where it was before the jitter began.
        spTxt.transform.localPosition = s;
    }
    float[] shakeParams = new float[3];
    void Update()
    {
        if (!Ativo)
            return;
        DPEntity col;
        col = dpeDetector.Collide("player");
        // Acts only on the first frame the detector touches the player, so standing on it does not
        // repeat the check.
        if (!playerEntered && col != null)
        {
            Debug.Log("player entrou no item");
            if (OnPlayerEnterTerminal != null)
                OnPlayerEnterTerminal();
            playerEntered = true;
            int numKeys = col.GetComponent<PlayerKey>().numKeys;
            // With numKeysToOpen 3, a player holding 2 keys gets the error and one holding 3 opens
            // the door. A value of 0 opens for anyone.
            if (numKeysToOpen == 0 || numKeys >= numKeysToOpen)
            {
                Debug.Log("numOk");
                OpenDoor();
                // Once the door is open the terminal stops updating, so no exit event follows.
                Ativo = false;
                audio.PlayOneShot(sfxAberta);
                GameObject.Instantiate(screenFlash);
            }
            else
            {
                Debug.Log("erro");
                ErroQuantidade();
            }

        } else
        if (col == null)
        {
            if (playerEntered)
            {
                Debug.Log("player saiu do item");
                if (OnPlayerExitTerminal != null)
                    OnPlayerExitTerminal();
            }
            playerEntered = false;
        }
    }

}
