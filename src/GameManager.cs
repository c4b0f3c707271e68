using UnityEngine;

/// <summary>
/// Keeps the dress chosen on the first screen for the cloth and cutting screens.
/// </summary>
public class GameManager : MonoBehaviour {

    public static GameManager Instance;
    public int SelectedDress;

    void Awake()
    {
        Instance = this;
    }
}
