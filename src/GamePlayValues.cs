/*
 * Holds static game-wide settings and state: control mode, music, pause, level completed and
 * failed flags, and store links. Because the fields are static, their values outlive scene loads
 * and are not reset by them.
 */
using UnityEngine;

public class GamePlayValues : MonoBehaviour
{
   
    public static bool isButtonsConrtol = false;
    public static bool isSteeringConrtol = true;
    public static bool isAccelerometerConrtol = false;

    public static bool isMusicOn = true;

    public static bool isGamePaused = false;
    public static bool islevelCompleted = false;
    public static bool isLevelFailed = false;

    public static string MORE_APPS_URL = "https://play.google.com/store/apps/dev?id=0000000000000000000";

    public static string PACKAGE_NAME = "com.fun.crazy.barber.shop";
    public static string RATE_US_LINK = "https://play.google.com/store/apps/details?id=" + PACKAGE_NAME + "&hl=en";
}
