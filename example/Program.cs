using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes from the game's classes, then plays typed commands, one a
/// line, printing the scene after each.
/// </summary>
public static class Example
{
    private static readonly TMP_PhoneNumberValidator validator = new TMP_PhoneNumberValidator();

    public static void Main()
    {
        Register();
        SceneManager.LoadScene("Title");
        Host.Hold(1);
        Print();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            Print();
        }
    }

    public static void Register()
    {
        Host.Register("Title", Title);
        for (int i = 0; i < 4; i++)
        {
            string next = i < 3 ? "Scene" + (i + 1) : "Title";
            Host.Register("Scene" + i, () => Stage(next));
        }
        Host.Register("GoodEnd", () => new GameObject("GoodEnd"));
    }

    /// <summary>KEY[+KEY…] [FRAMES], a bare number of frames, click METHOD, pick A B or type TEXT.</summary>
    public static void Command(string line)
    {
        var words = line.Trim().Split(' ', 2);
        switch (words[0])
        {
            case "click":
                var button = Host.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).First(m => m.GetType().GetMethod(words[1]) != null);
                Host.Click(() => button.GetType().GetMethod(words[1]).Invoke(button, null));
                break;
            case "pick":
                var values = words[1].Split(' ').Select(int.Parse).ToArray();
                Host.Click(() => (Find<TMP_Dropdown>("DropdownA").value, Find<TMP_Dropdown>("DropdownB").value) = (values[0], values[1]));
                break;
            case "type":
                Host.Click(() =>
                {
                    var field = Find<TextMeshProUGUI>("PhoneField");
                    foreach (var ch in words[1])
                    {
                        var text = field.text;
                        int caret = text.Length;
                        validator.Validate(ref text, ref caret, ch);
                        field.text = text;
                    }
                });
                break;
            default:
                if (int.TryParse(words[0], out int frames))
                {
                    Host.Hold(frames);
                }
                else
                {
                    Host.Hold(words.Length > 1 ? int.Parse(words[1]) : 1, words[0].Split('+').Select(Enum.Parse<KeyCode>).ToArray());
                }
                break;
        }
    }

    private static void Print()
    {
        Console.WriteLine($"[{SceneManager.GetActiveScene().name} t={Time.time:0.00}]");
        foreach (var o in Host.Objects)
        {
            var ui = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMeshProUGUI>()?.text ?? o.GetComponent<Slider>()?.value.ToString();
            Console.WriteLine($"  {o.name} {(Vector2)o.transform.position}" + (ui == null ? "" : $" \"{ui}\""));
        }
        if (Host.heard.Count > 0)
        {
            Console.WriteLine("  heard: " + string.Join(", ", Host.heard));
        }
        Host.heard.Clear();
    }

    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    private static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y);
        return go;
    }

    private static GameObject Box(string name, float x, float y, float w, float h, string tag = "Untagged", bool trigger = true)
    {
        var go = Make(name, x, y, tag);
        AddBox(go, w, h, trigger);
        return go;
    }

    private static void AddBox(GameObject go, float w, float h, bool trigger)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
    }

    private static T UI<T>(string name) where T : Component, new() => Make(name).AddComponent<T>();

    /// <summary>A slash or bullet prefab that moves the way the object tagged target faces.</summary>
    private static GameObject Slash(string name, string tag, string target, bool enemy)
    {
        var go = Host.Prefab(Box(name, 0, 0, 0.3f, 0.3f, tag));
        var blade = go.AddComponent<SlashBlade>();
        blade.target = target;
        blade.enemy = enemy;
        return go;
    }

    /// <summary>A sound manager with one clip per sound, named after its field.</summary>
    private static void Sound()
    {
        var sound = Make("SoundManeger").AddComponent<SoundManeger>();
        foreach (var f in typeof(SoundManeger).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(AudioClip)))
        {
            f.SetValue(sound, new AudioClip { name = f.Name });
        }
    }

    private static void Title()
    {
        Sound();
        var title = Make("TitleUI").AddComponent<TitleUI>();
        Host.Set(title, "titlePanel", Make("TitlePanel"));
        var stagePanel = Make("StagePanel");
        stagePanel.SetActive(false);
        Host.Set(title, "stagePanel", stagePanel);
        Make("TitleBG").AddComponent<TitleBG>();
        var sample = Make("DropdownSample").AddComponent<DropdownSample>();
        Host.Set(sample, "text", UI<TextMeshProUGUI>("DropdownText"));
        Host.Set(sample, "dropdownWithoutPlaceholder", UI<TMP_Dropdown>("DropdownA"));
        var withPlaceholder = UI<TMP_Dropdown>("DropdownB");
        withPlaceholder.value = -1;
        Host.Set(sample, "dropdownWithPlaceholder", withPlaceholder);
        UI<TextMeshProUGUI>("PhoneField");
    }

    /// <summary>One stage, laid out along x in the order a player walking right meets it.</summary>
    private static void Stage(string next)
    {
        Sound();
        Make("GamePlay").AddComponent<GamePlay>().keyText = UI<Text>("KeyText");
        Box("Ground", 15, -0.5f, 60, 1, trigger: false).layer = 8;

        var player = Box("Player", 0, 0.25f, 0.3f, 0.5f, "Player", false);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        var control = player.AddComponent<PlayerControl>();
        control.healthText = UI<Text>("HpText");
        control.barHp = UI<Slider>("HpBar");
        control.mpText = UI<Text>("MpText");
        control.mpBar = UI<Slider>("MpBar");
        Host.Set(control, "groundLayer", (LayerMask)(1 << 8));
        control.hitArea = Slash("NA", "NA", "Player", false);
        control.speArea = Slash("SA", "SA", "Player", false);

        var cam = Make("MainCam", 0, 1);
        cam.transform.position = new Vector3(0, 1, -10);
        cam.AddComponent<Camera>().orthographicSize = 2.5f;
        var follow = cam.AddComponent<MainCam>();
        follow.target = player.transform;
        follow.xPosEnd = 28;
        var background = Make("ParallaxBG", 0, 1);
        background.AddComponent<SpriteRenderer>().size = new Vector2(20, 5);
        var parallax = background.AddComponent<ParallaxBG>();
        parallax.cam = cam;
        parallax.parallaxEffect = 0.5f;

        var explosion = Host.Prefab(Make("Explosion"));
        explosion.AddComponent<DelayClear>();
        var bullet = Slash("Bullet", "BossAttack", "Boss", true);

        var walker = Box("EnemyEasy", 3, 0.25f, 0.4f, 0.5f, "EnemyEasy");
        walker.AddComponent<SpriteRenderer>();
        var easy = walker.AddComponent<EnemyEasy>();
        easy.left = 2.5f;
        easy.right = 4;
        easy.explode = explosion;
        Box("Health", 5.5f, 0.25f, 0.3f, 0.3f, "health");
        var flyer = Box("AIEnemy", 9, 1, 0.4f, 0.4f, "Boss");
        flyer.AddComponent<SpriteRenderer>();
        var ai = flyer.AddComponent<AIEnemy>();
        ai.target = player.transform;
        ai.explode = explosion;
        ai.enemyBullet = bullet;
        ai.bullet = true;
        ai.boss = true;
        Box("Key", 12, 0.25f, 0.3f, 0.3f).AddComponent<Key>();
        Box("Door", 14, 0.5f, 0.3f, 1).AddComponent<Door>();

        var platform = Box("MovingPF", 16, 0.35f, 1, 0.1f, trigger: false);
        AddBox(platform, 1, 0.3f, true);
        Host.Set(platform.AddComponent<MovingPF>(), "waypoints", new[] { Make("Waypoint1", 16, 0.35f), Make("Waypoint2", 19, 0.35f) });

        var boss = Box("FinalBoss", 24, 1.5f, 0.8f, 0.8f, "Boss");
        boss.AddComponent<Animator>();
        boss.AddComponent<SpriteRenderer>();
        var final = boss.AddComponent<FinalBoss>();
        final.target = Make("BossTarget", 23, 1.5f).transform;
        final.player = player.transform;
        final.explode = explosion;
        final.enemyBullet = bullet;
        final.bullet = true;
        final.boss = true;
        (final.x1, final.x2, final.y1, final.y2) = (20, 24, 1, 2);
        Box("BossFollow", 26, 1.5f, 1, 1, "BossFollow");

        var pausePanel = Make("PausePanel");
        pausePanel.SetActive(false);
        Host.Set(Make("StopGame").AddComponent<StopGame>(), "panel", pausePanel);
        var exit = Box("NextScene", 30, 0.5f, 0.5f, 1).AddComponent<NextScene>();
        exit.nextScene = next;
        exit.goodEnd = "GoodEnd";
    }
}
