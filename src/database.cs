/*
 * Connects to the Firebase Realtime Database on Start, then writes and reads leaderboard entries
 * when Test is called. Start keeps the root reference and one push key. Test reads the three input
 * fields and stores a uid and score pair under scores/element/key. It then reads the whole
 * "scores" node and logs every entry. With the toggle off, the same key is reused, so repeated
 * tests overwrite one entry for each element.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Firebase;
using Firebase.Database;
using Firebase.Unity.Editor;
using UnityEngine.UI;

public class database : MonoBehaviour {

    [SerializeField]
    public InputField id;
    public InputField score;
    public InputField element;
    public Toggle check_id;
    DatabaseReference reference;
    string key;
    void Start()
    {
        FirebaseApp app = FirebaseApp.DefaultInstance;
        FirebaseEditorExtensions.SetEditorDatabaseUrl(app, "https://your-project.firebaseio.example/");
        reference = FirebaseDatabase.DefaultInstance.RootReference;
        // Push().Key makes a unique key on the client without writing anything; it stays in use
        // until Test makes a new one.
        key = reference.Child("scores").Push().Key;
    }

    private void WriteNewScore(string userId, int score, int element, string key)
    {
        
        LeaderboardEntry entry = new LeaderboardEntry(userId, score);
        Dictionary<string, object> value = entry.ToDictionary();
        Dictionary<string, object> childUpdates = new Dictionary<string, object>();
        // For example, element 6 and key K give "/scores/6/K". UpdateChildrenAsync replaces only
        // that path, so sibling entries stay.
        childUpdates["/scores/" + element + "/" + key] = value;

        reference.UpdateChildrenAsync(childUpdates);
    }
    public class LeaderboardEntry
    {
        public string uid;
        public int score;

        public LeaderboardEntry()
        {
        }
        

        public LeaderboardEntry(string uid, int score)
        {
            this.uid = uid;
            this.score = score;

        }
        /// <summary>
        /// The "uid" and "score" keys are the children that Test reads back and logs.
        /// </summary>
        public Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> entry = new Dictionary<string, object>();
            entry["uid"] = uid;
            entry["score"] = score;
            return entry;
        }

    }

    public void Test()
    {
        if (check_id.isOn)
        {
            key = reference.Child("scores").Push().Key;
        }
        // int.Parse throws on empty or non-numeric text, so neither the write nor the read
        // happens.
        WriteNewScore(id.text, int.Parse(score.text), int.Parse(element.text), key);
        FirebaseDatabase.DefaultInstance
.GetReference("scores")
.OrderByChild("element")
.GetValueAsync().ContinueWith(task =>
{
    if (task.IsFaulted)
    {
            }
            else if (task.IsCompleted)
    {
        DataSnapshot snapshot = task.Result;

                // SelectMany flattens two levels, element nodes and then key nodes, so each item
                // is one stored entry.
                foreach (DataSnapshot data in snapshot.Children.SelectMany(e => e.Children))
                {
            Debug.Log(data.Child("uid").Value + ":" + data.Child("score").Value);
        }
                
            }
});
    }
}
