/*
 * Builds the "periyodik" periodic table screen and checks that element buttons open a board of
 * that element's scores only once ptablo has read them. Tabloscroll headers are expected to follow
 * the scrolled content along one axis.
 */
using System.Collections.Generic;
using System.Linq;
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableTests : Sahne
{
    GameObject content, panel, error, title;
    scoreboard board;
    ptablo tablo;

    // Scene "periyodik": "tablo" holds the element buttons; the buttons past 118 sit beside it.
    void Periyodik()
    {
        // Content and error start hidden, and the row template lives under an inactive object.
        // Each button is wired to the same content, board and title.
        GameObject canvas = new GameObject("canvas");
        tablo = Child(canvas, "tablo").AddComponent<ptablo>();
        content = Child(canvas, "content");
        panel = Child(content, "panel");
        panel.AddComponent<Animator>();
        error = Child(content, "error");
        error.SetActive(false);
        board = Child(panel, "board").AddComponent<scoreboard>();
        board.error = error;
        GameObject assets = new GameObject("assets");
        assets.SetActive(false);
        board.row = Child(assets, "row");
        board.row.AddComponent<Text>();
        title = Child(panel, "title");
        title.AddComponent<Text>();
        Child(title, "by").AddComponent<Text>();
        content.SetActive(false);
        foreach (GameObject button in new[] { Child(tablo.gameObject, "1"), Child(tablo.gameObject, "2"), Child(Child(canvas, "new"), "119") })
        {
            button.AddComponent<Button>();
            periodicsb element = button.AddComponent<periodicsb>();
            element.content = content;
            element.board = board.gameObject;
            element.etext = title;
        }
        // Element 119 carries its own info text, which is expected to split at the dash into title
        // and author.
        Child(GameObject.Find("119"), "info").AddComponent<Text>().text = "Ununennium-Ayse";
        Host.Frame();
    }

    static void Click(string element) => GameObject.Find(element).GetComponent<Button>().onClick.Invoke();
    static void Exit() => GameObject.Find("1").GetComponent<periodicsb>().Exit();
    string Title => title.GetComponent<Text>().text;
    string By => title.transform.GetChild(0).GetComponent<Text>().text;

    [Fact]
    public void NoBoardOpensBeforeTheScoresAreRead()
    {
        // Offline the scores are never read, so clicks leave the content hidden.
        Application.internetReachability = NetworkReachability.NotReachable;
        Periyodik();
        Click("1");
        Click("119");
        Assert.False(content.activeSelf);
    }

    [Fact]
    public void AnElementsBoardListsItsScoresBestFirst()
    {
        // Seeds element 1 with scores 5, 12 and 9; Until waits for both snapshots to be read on
        // another thread.
        FirebaseDatabase.DefaultInstance.RootReference.UpdateChildrenAsync(new Dictionary<string, object>
        {
            ["scores/1/a"] = new database.LeaderboardEntry("ali", 5).ToDictionary(),
            ["scores/1/b"] = new database.LeaderboardEntry("veli", 12).ToDictionary(),
            ["scores/1/c"] = new database.LeaderboardEntry("ayse", 9).ToDictionary(),
        });
        Periyodik();
        Assert.True(Until(() => tablo.snapshot2 != null && tablo.snapshot != null));

        Click("1");
        Host.Frame();
        Assert.True(content.activeSelf && panel.GetComponent<Animator>().GetBool("devam"));
        Assert.Equal("Hydrogen", Title);
        Assert.Equal(new[] { "veli:12", "ayse:9", "ali:5" }, Enumerable.Range(0, board.transform.childCount).Select(i => board.transform.GetChild(i).GetComponent<Text>().text));
        Assert.False(error.activeSelf);
        // A further frame adds no rows; the board still holds three.
        Host.Frame();
        Assert.Equal(3, board.transform.childCount);

        // Exit removes the rows and clears the content, animator and devam flags.
        Exit();
        Host.Frame();
        Assert.Equal(0, board.transform.childCount);
        Assert.False(content.activeSelf || panel.GetComponent<Animator>().GetBool("devam") || board.devam);

        // Element 2 has no scores, so its board shows the error, which Exit hides again.
        Click("2");
        Host.Frame();
        Assert.Equal("Helium", Title);
        Assert.True(error.activeSelf);
        Exit();
        Assert.False(error.activeSelf);

        Click("119");
        Assert.Equal(("Ununennium", "by Ayse"), (Title, By));
        Exit();
        Assert.Equal("", By);
    }

    [Fact]
    public void TheHeadersFollowTheScrolledContent()
    {
        GameObject scrolled = new GameObject("content");
        // The side header copies the content's y and keeps its own x; the top header copies x and
        // keeps y. Moving content to (30, -40) puts side at (-50, -40) and top at (30, 80).
        tabloscroll side = new GameObject("sol").AddComponent<tabloscroll>(), top = new GameObject("ust").AddComponent<tabloscroll>();
        side.content = top.content = scrolled;
        side.transform.position = new Vector3(-50, 0, 0);
        top.transform.position = new Vector3(0, 80, 0);
        Host.Frame();
        scrolled.transform.position = new Vector3(30, -40, 0);
        Host.Frame();
        Assert.Equal(new Vector3(-50, -40, 0), side.transform.position);
        Assert.Equal(new Vector3(30, 80, 0), top.transform.position);
    }
}
