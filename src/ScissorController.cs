/*
 * Runs the cutting animation when a scissor-tagged collider enters this trigger. The dragged
 * scissor is hidden and the cutting animator is shown. Three timed calls then raise
 * onCompleteScissorEvent with 1, 2 and 3 at 2.9 s, 5.217 s and 7.534 s, after which the animator
 * is hidden again.
 */
using UnityEngine;

public class ScissorController : MonoBehaviour {

    public delegate void ScissorAction(int currentEvent);
    public static event ScissorAction onCompleteScissorEvent;
    public Animator cuttingScissorAnimator;
    // Use this for initialization
    void OnEnable () {
        cuttingScissorAnimator.gameObject.SetActive(false);
    }

    void Start () {
		
	}
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag=="scissor")
        {
            other.gameObject.SetActive(false);
            cuttingScissorAnimator.gameObject.SetActive(true);
            Invoke("MoveClothPart1", 2.9f);
        }
    }

    private void MoveClothPart1()
    {
        // The null check skips raising the event when nothing is subscribed.
        if(onCompleteScissorEvent!=null)
            onCompleteScissorEvent(1);
        Invoke("MoveClothPart2", 2.317f);
    }

    private void MoveClothPart2()
    {
        if (onCompleteScissorEvent != null)
            onCompleteScissorEvent(2);
        Invoke("MoveClothPart3", 2.317f);
    }

    private void MoveClothPart3()
    {
        if (onCompleteScissorEvent != null)
            onCompleteScissorEvent(3);
        cuttingScissorAnimator.gameObject.SetActive(false);
    }
}
