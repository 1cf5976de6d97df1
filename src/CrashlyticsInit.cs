/*
 * At start, asks Firebase to check and fix its dependencies. When they are available it fetches
 * the default app instance; otherwise it logs the returned status as an error.
 */
using UnityEngine;

using Firebase;

public class CrashlyticsInit : MonoBehaviour
{
    void Start()
    {
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            var dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available)
            {
                FirebaseApp app = FirebaseApp.DefaultInstance;
            }
            else
            {
                Debug.LogError(System.String.Format(
                  "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
            }
        });
    }
}
