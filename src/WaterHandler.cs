using UnityEngine;

/// <summary>
/// Each touch by the shower raises alpha by 0.1 and, once the piece has reported full, each touch by
/// the iron lowers it by 0.1; reaching full or zero reports once per enable.
/// </summary>
public class WaterHandler : MonoBehaviour {

    public delegate void ShowerAction();
    public static event ShowerAction onCompleteShowerEvent;
    public static event ShowerAction onCompleteIronEvent;
    bool isDoneShower;
    bool isDoneIron;
    // Use this for initialization
    void OnEnable () {
        // Alpha starts at 0, so ten shower touches are needed to reach 1.
        isDoneShower = false;
        isDoneIron = false;
        Color color = GetComponent<SpriteRenderer>().color;
        color.a = 0f;
        GetComponent<SpriteRenderer>().color = color;
    }

    void Start () {
		
	}
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "shower")
        {
            Color color = GetComponent<SpriteRenderer>().color;
            color.a += 0.1f;
            GetComponent<SpriteRenderer>().color = color;

            // The flag keeps later touches at full alpha from raising the event again.
            if (color.a >= 1f && !isDoneShower)
            {
                isDoneShower = true;
                if(onCompleteShowerEvent!=null)
                    onCompleteShowerEvent();
            }

        }

        if (other.gameObject.tag == "iron" && isDoneShower)
        {
            Color color = GetComponent<SpriteRenderer>().color;
            color.a -= 0.1f;
            GetComponent<SpriteRenderer>().color = color;

            // Under half a step counts as zero: ten float steps down from full stop just above it.
            if(color.a < 0.05f && !isDoneIron)
            {
                isDoneIron = true;
                if (onCompleteIronEvent != null)
                    onCompleteIronEvent();
            }
        }
    }
}
