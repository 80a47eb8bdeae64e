/*
 * Plays a console version of a grid box-pushing game on the stub engine. Main registers the scenes
 * and loads the first, then for each input line Step turns the word into a menu call or key press
 * and Draw prints the board. Build must run first, since it resets engine state and sets the scene
 * list that LoadScene indexes. Level lays each level out from the Row pattern, and Put makes one
 * object per glyph, whose name, layer and tag carry its role.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    const string Row = "#  $. #";
    const int Blocking = 8;

    public static void Main()
    {
        Build();
        SceneManager.LoadScene(0);
        string word;
        while (!Application.quitRequested && (word = Console.ReadLine()) != null)
        {
            Step(word.Trim());
            Draw();
        }
    }

    public static void Build() => SceneManager.SetBuildSettings(
        ("Main Menu", Menu), ("Level 1", () => Level(3)), ("Level 2", () => Level(3)), ("Level 3", () => Level(12)), ("End", Menu));

    public static void Step(string word)
    {
        foreach (var menu in Engine.Find<MainMenu>())
        {
            if (word == "play") menu.Play();
            if (word == "restart") menu.Restart();
            if (word == "quit") menu.Quit();
        }
        Engine.Frame(word switch
        {
            "left" => KeyCode.LeftArrow, "right" => KeyCode.RightArrow, "up" => KeyCode.UpArrow, "down" => KeyCode.DownArrow,
            "r" => KeyCode.R, _ => KeyCode.None,
        });
        // Runs extra empty frames until no coroutine is waiting, so delayed work finishes before
        // Draw prints.
        while (Engine.routines.Count > 0)
        {
            Engine.Frame();
        }
    }

    static void Menu() => new GameObject().AddComponent<MainMenu>();

    static void Level(int boxes)
    {
        new GameObject().AddComponent<GameOver>();
        for (int y = 0; y < boxes + 2; y++)
        {
            for (int x = 0; x < Row.Length; x++)
            {
                // With boxes = 3, rows y = 0 to 4 are made: rows 0 and 4 are solid wall, and rows
                // 1 to 3 copy Row.
                var glyph = y == 0 || y > boxes ? '#' : Row[x];
                if (glyph != ' ') Put(x, y, glyph);
            }
        }
        Put(1, 1, '@');
    }

    static void Put(int x, int y, char glyph)
    {
        var thing = new GameObject { name = $"{glyph}", layer = glyph is '#' or '$' ? Blocking : 0, tag = glyph == '.' ? "Target" : null };
        thing.transform.position = new(x, -y, 0);
        thing.AddComponent<Collider2D>();
        if (glyph == '@') thing.AddComponent<Player_control>().detectLayer = new(1 << Blocking);
        if (glyph == '$')
        {
            thing.AddComponent<SpriteRenderer>().color = new(1, 1, 1);
            thing.AddComponent<Box>().completedColor = new(0, 1, 0);
        }
    }

    static void Draw()
    {
        Console.WriteLine(SceneManager.GetActiveScene().name);
        var rows = new List<char[]>();
        // Targets come first, so an object standing on a target overwrites its '.' in the printed
        // row.
        foreach (var thing in Engine.Find<Collider2D>().OrderBy(c => !c.CompareTag("Target")))
        {
            int x = (int)thing.transform.position.x, y = -(int)thing.transform.position.y;
            while (rows.Count <= y) rows.Add(Row.Select(_ => ' ').ToArray());
            rows[y][x] = thing.gameObject.name[0];
        }
        rows.ForEach(Console.WriteLine);
    }
}
