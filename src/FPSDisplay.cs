using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    private float deltaTime = 0.0f;

    [SerializeField] private Text GUIText;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Exponential moving average of frame time with weight 0.1, which smooths the displayed
        // count.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;
        // Casting truncates, so 59.9 fps shows as 59.
        string text = string.Format("" + (int)fps);
        GUIText.text = text;

    }
}
