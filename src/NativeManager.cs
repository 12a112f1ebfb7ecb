/*
 * Holds two static timing values (10 and 45) and several transform references, and defines no
 * behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class NativeManager : MonoBehaviour
{
    public static float loadTime = 10;

    public static float refreshTime = 45;

    private Transform outScreenParent;
    public Transform scrollParent;
    public Transform currentParent;
    public Transform currentParent2;
    private Transform mainMenuHolder;
}
