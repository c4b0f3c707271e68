/*
 * Drives the cloth selection step. Tapping a cloth plays its tap animation and shows Next only
 * when the tapped index equals GameManager.Instance.SelectedDress, which DressSelectionHandler
 * writes. Next plays its own tap animation and, after a short delay, hides this panel and its
 * scene and turns on the cutting scene and its UI.
 */
using UnityEngine;

public class ClothSelectionHandler : MonoBehaviour
{
    public Animator dress1Animator;
    public Animator dress2Animator;
    public Animator dress3Animator;
    public Animator dress4Animator;
    public Animator dress5Animator;
    public Animator dress6Animator;
    public Animator dress7Animator;
    public Animator dress8Animator;
    public GameObject ClothSelectionScene;
    public GameObject CuttingScene;
    public GameObject CuttingUI;
    public GameObject nextBtn;
    public Animator nextBtnAnimator;

    private void OnEnable()
    {
        // Next starts hidden on every activation, so a matching cloth must be tapped again after
        // returning to this step.
        nextBtn.SetActive(false);
        AdsManager.getInstance.LogCustomEvent("Cloth Selection", 1f);
    }

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnClickNext()
    {
        nextBtnAnimator.Play("generic_btn_tap");
        // The 0.375 s delay lets the tap animation play before ChangeScene deactivates this
        // object.
        Invoke("ChangeScene", 0.375f);
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
    }

    private void ChangeScene()
    {
        ClothSelectionScene.SetActive(false);
        gameObject.SetActive(false);
        CuttingScene.SetActive(true);
        CuttingUI.SetActive(true);
    }

    public void OnSelectCloth(int index)
    {
        PlayClothAnim(index);
        // Indexes outside 1 to 8 play no animation but are still compared, so any non-matching tap
        // hides Next again.
        if (index == GameManager.Instance.SelectedDress)
            nextBtn.SetActive(true);
        else
            nextBtn.SetActive(false);
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);

    }

    private void PlayClothAnim(int index)
    {
        switch (index)
        {
            case 1:
                dress1Animator.Play("generic_btn_tap");
                break;
            case 2:
                dress2Animator.Play("generic_btn_tap");
                break;
            case 3:
                dress3Animator.Play("generic_btn_tap");
                break;
            case 4:
                dress4Animator.Play("generic_btn_tap");
                break;
            case 5:
                dress5Animator.Play("generic_btn_tap");
                break;
            case 6:
                dress6Animator.Play("generic_btn_tap");
                break;
            case 7:
                dress7Animator.Play("generic_btn_tap");
                break;
            case 8:
                dress8Animator.Play("generic_btn_tap");
                break;
        }
    }
}
