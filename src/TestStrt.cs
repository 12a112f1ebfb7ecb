using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the active scene name in a public field at start.
/// </summary>
public class TestStrt : MonoBehaviour
{
    public string nameScena;
    // Start is called before the first frame update
    void Start()
    {
        nameScena = SceneManager.GetActiveScene().name;
    }
}
