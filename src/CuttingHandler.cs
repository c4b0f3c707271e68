/*
 * Runs the cutting step as a chain of stages: shower, then iron, then scissor, then Next.
 * WaterHandler's static events count down three shower and three iron completions, and each
 * hand-off swaps which tool is active. ScissorController's events 1 to 3 slide the three cloth
 * pieces apart, and the third also reveals Next. Each activation restores the pieces to positions
 * cached in Awake and loads the cut sprites for the dress stored in GameManager.
 */
using UnityEngine;

public class CuttingHandler : MonoBehaviour {

    public GameObject CuttingScene;
    public GameObject SewingScene;
    public GameObject SewingUI;
    public GameObject nextBtn;
    public Animator nextBtnAnimator;

    public GameObject Shower;
    public GameObject Iron;
    public GameObject Scissor;
    public Transform cloth1;
    public Transform cloth2;
    public Transform cloth3;
    public SpriteRenderer clothpart1;
    public SpriteRenderer clothpart2;
    public SpriteRenderer clothpart3;
    public SpriteRenderer clothpart4;

    Vector3 cloth1Pos;
    Vector3 cloth2Pos;
    Vector3 cloth3Pos;

    int showerEvents = 3;
    int ironEvents = 3;

    // Use this for initialization
    void OnEnable () {
        nextBtn.SetActive(false);
        Shower.SetActive(true);
        Iron.SetActive(false);
        Scissor.SetActive(false);

        showerEvents = 3;
        ironEvents = 3;

        // These handlers go onto static events, so the matching removal in OnDisable keeps a later
        // re-enable from adding a second copy that would count each event twice.
        WaterHandler.onCompleteShowerEvent += OnCompleteShowerEvent;
        WaterHandler.onCompleteIronEvent += OnCompleteIronEvent;
        ScissorController.onCompleteScissorEvent += OnCuttingEvent;

        // Awake runs before the first OnEnable, so the cached positions already exist here and
        // undo the offsets OnCuttingEvent applied on the previous visit.
        cloth1.localPosition = cloth1Pos;
        cloth2.localPosition = cloth2Pos;
        cloth3.localPosition = cloth3Pos;
        // With SelectedDress 3 the path is Screen4/3/cut1. Resources.Load returns null for a
        // missing asset, which leaves that part with no sprite.
        clothpart1.sprite = Resources.Load<Sprite>("Screen4/" + GameManager.Instance.SelectedDress + "/cut1");
        clothpart2.sprite = Resources.Load<Sprite>("Screen4/" + GameManager.Instance.SelectedDress + "/cut2");
        clothpart3.sprite = Resources.Load<Sprite>("Screen4/" + GameManager.Instance.SelectedDress + "/cut3");
        clothpart4.sprite = Resources.Load<Sprite>("Screen4/" + GameManager.Instance.SelectedDress + "/cut4");

        AdsManager.getInstance.LogCustomEvent("Cutting Scene", 1f);
    }

    private void OnDisable()
    {
        WaterHandler.onCompleteShowerEvent -= OnCompleteShowerEvent;
        WaterHandler.onCompleteIronEvent -= OnCompleteIronEvent;
        ScissorController.onCompleteScissorEvent -= OnCuttingEvent;
    }

    private void OnCuttingEvent(int eventIndex)
    {
        switch(eventIndex)
        {
            case 1:
                // Assigning a Vector2 sets z to 0. Piece 1 moves up 0.3, piece 2 down 0.3 and
                // piece 3 up 0.2, and indexes other than 1 to 3 are ignored.
                cloth1.localPosition = new Vector2(cloth1.localPosition.x, cloth1.localPosition.y + 0.3f);
                AudioManager.getInstance.PlayEffect(SOUNDEFFECT.COMPLETION);
                break;
            case 2:
                cloth2.localPosition = new Vector2(cloth2.localPosition.x, cloth2.localPosition.y - 0.3f);
                AudioManager.getInstance.PlayEffect(SOUNDEFFECT.COMPLETION);
                break;
            case 3:
                cloth3.localPosition = new Vector2(cloth3.localPosition.x, cloth3.localPosition.y + 0.2f);
                nextBtn.SetActive(true);
                AudioManager.getInstance.PlayEffect(SOUNDEFFECT.COMPLETION);
                break;
        }
    }

    void Awake()
    {
        cloth1Pos = cloth1.localPosition;
        cloth2Pos = cloth2.localPosition;
        cloth3Pos = cloth3.localPosition;
    }

    void Start () {
        		
	}

    void Update()
    {

    }

    void OnCompleteShowerEvent()
    {
        showerEvents--;
        // Once the count has reached zero, each further shower event also lands here and repeats
        // the stage switch and the sound.
        if(showerEvents<=0)
        { 
            Shower.SetActive(false);
            Iron.SetActive(true);
            AudioManager.getInstance.PlayEffect(SOUNDEFFECT.COMPLETION);
        }
    }

    void OnCompleteIronEvent()
    {
        ironEvents--;
        if (ironEvents <= 0)
        {
            Iron.SetActive(false);
            Scissor.SetActive(true);
            AudioManager.getInstance.PlayEffect(SOUNDEFFECT.COMPLETION);
        }
    }

    public void OnClickNext()
    {
        nextBtnAnimator.Play("generic_btn_tap");
        Invoke("ChangeScene", 0.375f);
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
    }

    private void ChangeScene()
    {
        CuttingScene.SetActive(false);
        gameObject.SetActive(false);
        SewingUI.SetActive(true);
        SewingScene.SetActive(true);
    }
}
