/*
 * At start, and only when a network is reachable, reads the "scores" and "elements" database nodes
 * into snapshot2 and snapshot; each field stays null until its callback runs, and stays null when
 * offline.
 */
using UnityEngine;
using Firebase.Database;

public class ptablo : MonoBehaviour
{
    public DataSnapshot snapshot, snapshot2;

    void Start()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            FirebaseDatabase.DefaultInstance.GetReference("scores").GetValueAsync().ContinueWith(task =>
            {
                if (task.IsCompleted)
                {
                    snapshot2 = task.Result;
                }
            });
            FirebaseDatabase.DefaultInstance.GetReference("elements").GetValueAsync().ContinueWith(task =>
            {
                if (task.IsCompleted)
                {
                    snapshot = task.Result;
                }
            });
        }
    }
}
