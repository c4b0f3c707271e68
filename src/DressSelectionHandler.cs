/*
 * Runs the dress selection step and stores the chosen dress index in
 * GameManager.Instance.SelectedDress for the later steps. On activation the scroll view jumps to
 * its right end and animates back to the left. The arrow buttons animate it either way in 0.1
 * steps every 0.05 s. Picking any dress shows Next, which after a short delay swaps this panel for
 * the cloth selection scene and its UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DressSelectionHandler : MonoBehaviour {

    public Animator dress1Animator;
    public Animator dress2Animator;
    public Animator dress3Animator;
    public Animator dress4Animator;
    public Animator dress5Animator;
    public Animator dress6Animator;
    public Animator dress7Animator;
    public Animator dress8Animator;

    public GameObject DressSelectionScene;
    public GameObject ClothSelection;
    public GameObject ClothSelectionUI;
    public GameObject nextBtn;
    public Animator nextBtnAnimator;
    public Animator forwardBtnAnimator;
    public Animator backwardBtnAnimator;
    public ScrollRect dressScroll;
    // Use this for initialization
    void OnEnable()
    {
        nextBtn.SetActive(false);
        // Starting at 1 and stepping down makes the list sweep visibly from right to left, taking
        // about ten steps or half a second.
        dressScroll.horizontalNormalizedPosition = 1f;
        StartCoroutine(ScrollBackward());
        AdsManager.getInstance.LogCustomEvent("Dress Selection Scene", 1f);
    }

    void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}

    public void OnSelectForward()
    {
        forwardBtnAnimator.Play("generic_btn_tap");
        StartCoroutine(ScrollForward());
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
    }

    public void OnSelectBackward()
    {
        backwardBtnAnimator.Play("generic_btn_tap");
        StartCoroutine(ScrollBackward());
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
    }

    IEnumerator ScrollForward()
    {
        // In a ScrollRect's normalised position, 0 is the left end and 1 the right. This loop
        // stops as soon as the value reaches or passes 1, and ScrollBackward mirrors it toward 0.
        while(dressScroll.horizontalNormalizedPosition<1)
        {
            dressScroll.horizontalNormalizedPosition += 0.1f;
            yield return new WaitForSeconds(0.05f);
        }
        yield return null;
    }

    IEnumerator ScrollBackward()
    {
        while (dressScroll.horizontalNormalizedPosition > 0)
        {
            dressScroll.horizontalNormalizedPosition -= 0.1f;
            yield return new WaitForSeconds(0.05f);
        }
        yield return null;
    }

    public void OnClickNext()
    {
        nextBtnAnimator.Play("generic_btn_tap");
        // The same 0.375 s delay as the other steps, so the tap animation plays before ChangeScene
        // turns this object off.
        Invoke("ChangeScene", 0.375f);
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
    }

    private void ChangeScene()
    {
        DressSelectionScene.SetActive(false);
        gameObject.SetActive(false);
        ClothSelection.SetActive(true);
        ClothSelectionUI.SetActive(true);
    }

    public void OnSelectDress(int index)
    {
        PlayDressAnim(index);
        nextBtn.SetActive(true);
        // Indexes outside 1 to 8 play no animation, yet they are still stored and still show Next.
        GameManager.Instance.SelectedDress = index;
        AudioManager.getInstance.PlayEffect(SOUNDEFFECT.UITAP);
    }

    private void PlayDressAnim(int index)
    {
        switch(index)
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
