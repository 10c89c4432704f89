// Stand-in for Firebase (app, Unity editor extension, realtime database, anonymous sign-in): the members the
// game's scripts call. The database is a tree held in memory in this process; its URL is kept, never dialled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase
{
    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();
        internal string databaseUrl;
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string databaseUrl) => app.databaseUrl = databaseUrl;
    }
}

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance = new FirebaseDatabase();
        SortedDictionary<string, object> root = Node();
        long lastKey;

        public DatabaseReference RootReference => new DatabaseReference(this, "");
        public DatabaseReference GetReference(string path) => RootReference.Child(path);

        internal static string[] Parts(string path) => path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        static SortedDictionary<string, object> Node() => new SortedDictionary<string, object>(StringComparer.Ordinal);

        // A snapshot holds a copy: later writes don't change it.
        internal static object Copy(object value)
        {
            if (!(value is IDictionary<string, object> children)) return value;
            SortedDictionary<string, object> node = Node();
            foreach (var child in children) node[child.Key] = Copy(child.Value);
            return node;
        }

        // Twenty characters that sort by the time they were made.
        internal string NewKey()
        {
            lastKey = Math.Max(lastKey + 1, DateTime.UtcNow.Ticks);
            return "-" + lastKey.ToString("x19");
        }

        internal void Write(string path, object value)
        {
            string[] parts = Parts(path);
            SortedDictionary<string, object> node = root;
            foreach (string part in parts.SkipLast(1))
            {
                if (!(node.TryGetValue(part, out object next) && next is SortedDictionary<string, object> child))
                {
                    node[part] = child = Node();
                }
                node = child;
            }
            node[parts.Last()] = Copy(value);
        }

        internal object Read(string path) => Copy(DataSnapshot.Walk(root, path));
    }

    public class Query
    {
        internal FirebaseDatabase database;
        internal string path, orderBy;

        public Query OrderByChild(string path) => new Query { database = database, path = this.path, orderBy = path };

        /// <summary>
        /// The task here is already complete, so a ContinueWith callback runs at once; the real
        /// call finishes only after the database answers.
        /// </summary>
        public Task<DataSnapshot> GetValueAsync() =>
            Task.FromResult(new DataSnapshot(FirebaseDatabase.Parts(path).LastOrDefault(), database.Read(path), orderBy));
    }

    public class DatabaseReference : Query
    {
        internal DatabaseReference(FirebaseDatabase database, string path)
        {
            this.database = database;
            this.path = path;
        }

        public string Key => FirebaseDatabase.Parts(path).LastOrDefault();
        public DatabaseReference Child(string pathString) => new DatabaseReference(database, path + "/" + pathString);
        public DatabaseReference Push() => Child(database.NewKey());

        public Task UpdateChildrenAsync(IDictionary<string, object> update)
        {
            // Each entry is written as given, so a null value is stored as null, whereas the real
            // UpdateChildrenAsync removes the child at that path.
            foreach (var entry in update) database.Write(path + "/" + entry.Key, entry.Value);
            return Task.CompletedTask;
        }
    }

    public class DataSnapshot
    {
        string orderBy;

        internal DataSnapshot(string key, object value, string orderBy = null)
        {
            Key = key;
            Value = value;
            this.orderBy = orderBy;
        }

        public string Key { get; }
        public object Value { get; }

        internal static object Walk(object node, string path)
        {
            foreach (string part in FirebaseDatabase.Parts(path))
            {
                node = node is IDictionary<string, object> children && children.TryGetValue(part, out object child) ? child : null;
            }
            return node;
        }

        public DataSnapshot Child(string path) => new DataSnapshot(FirebaseDatabase.Parts(path).Last(), Walk(Value, path));

        // In key order; ordered by a child's value when the query asked for it.
        public IEnumerable<DataSnapshot> Children =>
            (Value as IDictionary<string, object> ?? new Dictionary<string, object>())
            .Select(c => new DataSnapshot(c.Key, c.Value))
            .OrderBy(c => orderBy == null ? null : c.Child(orderBy).Value as IComparable)
            .ToList();
    }
}

namespace Firebase.Auth
{
    public class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance = new FirebaseAuth();
        public FirebaseUser CurrentUser { get; private set; }

        public Task<FirebaseUser> SignInAnonymouslyAsync()
        {
            // Every call makes a new user with a random UserId and completes at once without any
            // server, unlike the real anonymous sign-in.
            CurrentUser = new FirebaseUser(this);
            return Task.FromResult(CurrentUser);
        }

        public void SignOut() => CurrentUser = null;
    }

    public class FirebaseUser
    {
        FirebaseAuth auth;
        internal FirebaseUser(FirebaseAuth auth) => this.auth = auth;

        public string UserId { get; } = Guid.NewGuid().ToString("N");
        public string DisplayName => "";

        // Deleting the signed-in user signs it out.
        public Task DeleteAsync()
        {
            if (auth.CurrentUser == this) auth.SignOut();
            return Task.CompletedTask;
        }
    }
}
