/*
 * Holds the current AppInfo and the back callback in static fields.
 */
using UnityEngine;

public class StaticData
{
    public static AppInfo CurrentAppInfo;
    public static UnityEngine.Events.UnityAction BackFromAppCallBack;
}
