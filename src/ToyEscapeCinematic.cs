/*
 * Plays a timed intro cinematic on Start: it hides the HUD and player camera, shows a magic
 * particle, shrinks the player and plays a help sound, then fades to black, swaps back to the
 * player camera, fades in with the HUD and finally shows the begin button. Each step schedules the
 * next with Invoke, so the chain runs from StartCinematics and its delays add up.
 */
using UnityEngine;

public class ToyEscapeCinematic : MonoBehaviour
{
    public BeginScreen beginScreen;
    public GameObject cinematicCam;
    public GameObject playerCam;
    public GameObject HUD;
    public NavMeshAgent playerAgent;
    public Animator playerAnimator;
    public Controller3DExample playerController;
    bool isPlayerMove;
    public float upTime;
    
    public CameraFade camFade;
    public HudScript hudScript;
    public bool camRotate;

    public GameObject playerObject;
    public GameObject magicParticle;

    public Animator playerSmallAnimator;

    public AudioSource helpSound;

    void Start()
    {
        StartCinematics();
    }

    void Update()
    {
        

    }

    

    public void StartCinematics()
    {
        HUD.SetActive(false);
        playerCam.SetActive(false);

        Invoke("ShowMagicParticle", 3f);        
    }

    public void ShowMagicParticle()
    {
        magicParticle.SetActive(true);

        Invoke("AllowPlayerToSmall", 1f);
        
    }

    public void AllowPlayerToSmall()
    {
        playerAnimator.SetTrigger("small");
        playerSmallAnimator.enabled = true;

        // Play help sound
        helpSound.Play();

        Invoke("FadeOut", 8f);
    }

    private void FadeOut()
    {
        camFade.StartFade(Color.black, 3f);
        // The camera swap at 2s happens partway through the 3-second fade to black, and the
        // fade-in starts at 4s.
        Invoke("EndCinematics", 2f);

        Invoke("FadeInn", 4f);
    }

    private void FadeInn()
    {
        camFade.StartFade(Color.clear, 3f);
        HUD.SetActive(true);

        // Counting from Start: particle at 3s, shrink at 4s, fade-out at 12s, camera swap at 14s,
        // fade-in at 16s, begin button at 20.6s.
        Invoke("DelayShowBeginScreen", 4.6f);
        this.gameObject.SetActive(false);
    }

    public void EndCinematics()
    {
        playerCam.SetActive(true);
        cinematicCam.SetActive(false);
    }

    private void DelayShowBeginScreen()
    {
        beginScreen.ShowBeginButton();
    }
}
