using UnityEngine;
using UnityEngine.UI;
using TemplateStory;
using UnityEngine.SceneManagement;

/// <summary>
/// Debug readout that averages frame rate over a fixed interval and colours the text by the result;
/// it removes itself unless the player name matches the debug name.
/// </summary>
public class HUDFPS : MonoBehaviour
{

    public float updateInterval = 0.5f;

    private float accum;   // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private Text textFPS;

    private string sceneName;
    void Start()
    {
        timeleft = updateInterval;
        textFPS = gameObject.GetComponent<Text>();
        sceneName = SceneManager.GetActiveScene().name;
        // The check runs after the Text lookup, so a removed object never reaches LateUpdate with
        // an unset field.
        if (GlobalVariables.strMyName != "Testeric")
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {

        timeleft -= Time.deltaTime;
        // Sums instantaneous rates, not frames, so the average ignores frame length; the real
        // frame time keeps the rate a number while timeScale is 0.
        accum += 1f / Time.unscaledDeltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {

            // display two fractional digits (f2 format)
            var fps = accum / frames;
            // Example: accum 300 over 10 frames prints "30.00 FPS".
            string fpsText = string.Format("{0:F2} FPS", fps);
            if (SceneManager.GetActiveScene().name != "Gameplay")
            {
                fpsText += "\n" + sceneName;
            }
            else//gameplay scene je aktivna
            {
                // The current scene lookup may throw before a story is loaded; the readout then
                // shows only the rate.
                try
                {
                    fpsText += "\n" + GlobalVariables.storyBook.GetCurrentScene().nameScene;
                }
                catch { }
            }
            textFPS.text = fpsText;

            // Below 15 is red, 15 up to 25 yellow, 25 and above green.
            if (fps < 15)
            {
                textFPS.color = Color.red;
            }
            else
            {
                if (fps < 25)
                    textFPS.color = Color.yellow;
                else
                    textFPS.color = Color.green;
            }
           
            // Resetting to the full interval drops any overshoot, so each window lasts at least
            // updateInterval.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
