/*
 * Signs the player in anonymously with Firebase once the device reports network reachability, and
 * deletes that anonymous account when the application quits. Start runs the AuthWait coroutine,
 * which polls Checknet each frame. Only after that does it store FirebaseAuth.DefaultInstance in
 * the auth field that OnApplicationQuit later uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Auth;
public class Auth : MonoBehaviour
{
    FirebaseAuth auth;
    bool login=false;
    void Awake() 
    {
       
    }
    void Start()
    {
        StartCoroutine(AuthWait());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
   IEnumerator AuthWait()
    {
        // WaitUntil checks the predicate every frame, so sign-in is postponed, not failed, while
        // the device is offline.
        yield return new WaitUntil(() => Checknet() == true);
        auth = FirebaseAuth.DefaultInstance;
        // Canceled or faulted tasks log an error and return before task.Result is read.
        auth.SignInAnonymouslyAsync().ContinueWith(task => {
            if (task.IsCanceled)
            {
              Debug.LogError("SignInAnonymouslyAsync was canceled.");
              return;
            }
            if (task.IsFaulted)
            {
              Debug.LogError("SignInAnonymouslyAsync encountered an error: " + task.Exception);
              return;
            }

            Firebase.Auth.FirebaseUser newUser = task.Result;
            Debug.LogFormat("User signed in successfully: {0} ({1})",
                newUser.DisplayName, newUser.UserId);
         });  
    }
    bool Checknet()
    {
        bool isconnected = true;
        // Only NotReachable counts as offline. Carrier and local-network reachability both return
        // true.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            isconnected = false;
        }
        return isconnected;
    }
    private void OnApplicationQuit()
    {

        // auth is still null if the app quits before AuthWait passes its wait, and then nothing is
        // deleted.
        if (Checknet() && auth != null)
        {
            FirebaseUser user = auth.CurrentUser;

            if (user != null)
            {
                user.DeleteAsync().ContinueWith(task =>
                {
                    if (task.IsCanceled)
                    {
                        Debug.LogError("DeleteAsync was canceled.");
                        return;
                    }
                    if (task.IsFaulted)
                    {
                        Debug.LogError("DeleteAsync encountered an error: " + task.Exception);
                        return;
                    }

                    Debug.Log("User deleted successfully.");
                    auth.SignOut();
                });
            }
        }
    }
}
