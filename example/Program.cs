// The host's part: lays out the three scenes as the Unity scene files would, then plays the
// commands typed on standard input (see README.md) until the input ends or the game quits.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Scene builders in a fixed order, handed to Engine.Boot. Each one lays out the objects of one
    /// scene.
    /// </summary>
    public static readonly Action[] Scenes = { f_Splash, f_Menu, f_Puzzle };

    public static void Main()
    {
        Engine.Boot(Scenes);
        string _line;
        // Quitting is checked before each read, so a quit raised by the last command ends the loop
        // without waiting for another line. ReadLine returns null at the end of input, which also
        // ends it.
        while (!Engine.Quitting && (_line = Console.ReadLine()) != null)
        {
            Do(_line);
        }
    }

    public static void Do(string _line)
    {
        // Empty entries are dropped, so repeated spaces don't count as words. "move  3 4" still
        // gives three words.
        string[] _words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Any three-word line sets the pointer before its command runs. For example, "click 1 -2"
        // moves the pointer to (1, -2, 0) and then presses and releases there. float.Parse throws
        // on a word that isn't a number.
        if (_words.Length == 3)
        {
            Engine.MousePosition = new Vector3(float.Parse(_words[1]), float.Parse(_words[2]), 0);
        }
        // A blank line has no words and maps to "", which falls through to the help text.
        switch (_words.Length == 0 ? "" : _words[0])
        {
            case "down":
                // MouseHeld stays true until "up", so the "move" frames in between see the button
                // held, which makes a drag.
                Engine.MouseHeld = true;
                Engine.Frame(_down: true);
                break;
            case "move":
                Engine.Frame();
                break;
            case "up":
                Engine.MouseHeld = false;
                Engine.Frame(_up: true);
                break;
            case "click":
                // Each call passes a single word, so the pointer set above is kept. The two calls
                // make two frames: one with the press and one with the release.
                Do("down");
                Do("up");
                break;
            case "escape":
                Engine.Frame(_escape: true);
                break;
            case "wait":
                // Seconds become frames at 60 per second, rounded. For example, "wait 1.5" runs 90
                // frames, and "wait 0" runs none. The loop stops early once the game starts
                // quitting.
                for (int i = (int)Math.Round(float.Parse(_words[1]) * 60); i > 0 && !Engine.Quitting; i--)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                f_Show();
                break;
            default:
                Engine.Out.WriteLine("commands: down X Y, move X Y, up, click X Y, escape, wait S, show");
                break;
        }
    }

    private static void f_Show()
    {
        // Only objects active in the hierarchy are listed, so hidden locations and the hidden
        // promo panel, with their children, are left out.
        foreach (GameObject _o in Engine.Objects.FindAll(o => o.activeInHierarchy))
        {
            SpriteRenderer _sprite = _o.GetComponent<SpriteRenderer>();
            TextMesh _text = _o.GetComponent<TextMesh>();
            Engine.Out.WriteLine(_o.name + " " + _o.transform.position + " scale " + _o.transform.localScale
                + (_sprite == null ? "" : " sprite " + _sprite.sprite?.name + " colour " + _sprite.color)
                + (_text == null ? "" : " text " + _text.text));
        }
    }

    private static GameObject f_Make(string _name, float _x, float _y, float _z, GameObject _parent = null)
    {
        GameObject _object = new GameObject(_name);
        // A null parent gives a null transform, which leaves the object at the root. There, the
        // local position is also the world position.
        _object.transform.parent = _parent?.transform;
        _object.transform.localPosition = new Vector3(_x, _y, _z);
        return _object;
    }

    private static SpriteRenderer f_Sprite(GameObject _object, string _sprite)
    {
        SpriteRenderer _renderer = _object.AddComponent<SpriteRenderer>();
        // Each sprite is made only to carry a name, which "show" prints.
        _renderer.sprite = new Sprite { name = _sprite };
        return _renderer;
    }

    private static BoxCollider f_Collider(GameObject _object, string _tag, float _width, float _height)
    {
        _object.tag = _tag;
        BoxCollider _collider = _object.AddComponent<BoxCollider>();
        // The box is 0.1 deep on z and flat on the other axes as given.
        _collider.size = new Vector3(_width, _height, 0.1f);
        return _collider;
    }

    /// <summary>
    /// What every scene holds: the camera and the fader, black at the start.
    /// </summary>
    private static void f_Base()
    {
        // The camera sits at z = -10 and the fader at -9, both nearer than every other object
        // here, which lie between z -3 and 10. The fader's 12.8 by 7.2 scale matches the
        // full-screen block collider.
        f_Make("Main Camera", 0, 0, -10).AddComponent<Camera>();
        GameObject _dark = f_Make("Dark", 0, 0, -9);
        _dark.transform.localScale = new Vector3(12.8f, 7.2f, 1);
        _dark.AddComponent<C_Dark>().msr_Dark = f_Sprite(_dark, "black");
        // The fader is opaque black, so each scene opens covered.
        _dark.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 1);
    }

    private static void f_Splash()
    {
        f_Base();
        f_Sprite(f_Make("Logo", 0, 0, 0), "logo");
        f_Make("Start", 0, 0, 0).AddComponent<C_Start>();
        f_Make("Kept", 0, 0, 0).AddComponent<C_DontDestroyOnLoad>();
    }

    /// <summary>
    /// A row of buttons at y = -2.5, one a unit for each ButtonType from x = -4; the promo in the
    /// middle; the rate panel above the screen, with its blocking collider off.
    /// </summary>
    private static void f_Menu()
    {
        f_Base();
        C_MainMenu _menu = f_Make("Menu", 0, 0, 0).AddComponent<C_MainMenu>();
        _menu.m_Blink = new AudioClip { name = "blink" };
        foreach (C_Enums.ButtonType _type in Enum.GetValues<C_Enums.ButtonType>())
        {
            // The object's name is the enum name without its first character. Its x is the enum's
            // integer value minus 4, so value 0 sits at x = -4 and value 3 at x = -1. Its sprite
            // is named "button" plus that name.
            GameObject _button = f_Make(_type.ToString().Substring(1), (int)_type - 4, -2.5f, 0);
            f_Collider(_button, "menuItems", 0.9f, 0.9f);
            _button.AddComponent<C_ButtonType>().me_ButtonType = _type;
            f_Sprite(_button, "button" + _button.name);
        }
        // This needs one ButtonType whose name, minus its first character, is "Sound". Otherwise
        // GameObjectNamed returns null.
        _menu.mc_Sound.msr_Button = GameObjectNamed("Sound").GetComponent<SpriteRenderer>();
        _menu.mc_Sound.ms_On = new Sprite { name = "sound_on" };
        _menu.mc_Sound.ms_Off = new Sprite { name = "sound_off" };

        GameObject _promo = f_Make("PromoPanel", 0, 1, -1);
        f_Sprite(_promo, "promo");
        // Child positions are local to the panel at (0, 1, -1), so the close box lands at (4, 3,
        // -1.5). The panel is switched off only after its children exist, so they hide with it.
        f_Collider(f_Make("PromoActive", 0, 0, 0, _promo), "promoactive", 6, 4);
        f_Collider(f_Make("PromoClose", 4, 2, -0.5f, _promo), "promoclose", 1, 1);
        _promo.SetActive(false);
        f_Make("Promo", 0, 0, 0).AddComponent<C_Promo>().promo = _promo;

        // The panel is placed at y = 8, above the 7.2-high view, and its component starts
        // disabled.
        GameObject _panel = f_Make("RateUs", 0, 8, -3);
        f_Sprite(_panel, "rate_panel");
        C_RateUs _rate = _panel.AddComponent<C_RateUs>();
        _rate.enabled = false;
        _rate.ms_RateUs = _panel;
        _rate.mt_Label0 = f_Make("Label0", 0, 1.5f, -0.5f, _panel).AddComponent<TextMesh>();
        _rate.mt_Label1 = f_Make("Label1", 0, 0.5f, -0.5f, _panel).AddComponent<TextMesh>();
        foreach (string _clip in new[] { "rate_eng", "rate_fra", "rate_port", "rate_rus", "rate_isp" })
        {
            _rate.ml_Clip.Add(new AudioClip { name = _clip });
        }
        foreach (string _name in new[] { "Rate_Ok", "Rate_Exit" })
        {
            // The count is read before each add, so Rate_Ok goes to x = -1.5 and Rate_Exit to 1.5.
            // Each collider's tag is its button's name.
            GameObject _button = f_Make(_name, _rate.ml_buttonList.Count * 3 - 1.5f, -1.5f, -1, _panel);
            f_Sprite(_button, _name);
            _rate.ml_buttonList.Add(f_Collider(_button, _name, 2, 1));
            _button.AddComponent<buttonScale>();
        }
        // This screen-sized box at z = -2 lies in front of the menu buttons at z = 0. It starts
        // off.
        _rate.m_BoxCollBlock = f_Collider(f_Make("Block", 0, 0, -2), "Untagged", 12.8f, 7.2f);
        _rate.m_BoxCollBlock.enabled = false;
    }

    /// <summary>
    /// 14 locations laid out alike: parts at x = -5 and their outlines at x = 2, at y = 2, 0 and -2.
    /// </summary>
    private static void f_Puzzle()
    {
        f_Base();
        C_Game _game = f_Make("Game", 0, 0, 0).AddComponent<C_Game>();
        _game.m_ToPos = new AudioClip { name = "drop" };
        _game.m_vic = new AudioClip { name = "victory" };
        for (int i = 0; i < 3; i++)
        {
            _game.ml_GameBG.Add(new Sprite { name = "background" + i });
        }
        _game.m_Sky = f_Sprite(f_Make("Sky", 0, 0, 10), "sky");
        GameObject _particles = f_Make("Particles", 0, 0, -2);
        _game.ms_PartSys = _particles.AddComponent<ParticleSystem>();
        _particles.AddComponent<Renderer>();
        C_SetRender _render = _particles.AddComponent<C_SetRender>();
        _render.sortLayer = "Front";
        _render.OrderinLayer = 5;
        _game.m_panel = f_Make("Panel", 0, 0, 0).transform;
        for (int i = 0; i < 14; i++)
        {
            GameObject _location = f_Make("Location" + i, 0, 0, 0);
            // Reflection reads the public fields ml_Loc0 to ml_Loc13 of C_Game. Each must exist
            // and already hold a List<GameObject>, or GetField or the cast fails.
            List<GameObject> _outlines = (List<GameObject>)typeof(C_Game).GetField("ml_Loc" + i).GetValue(_game);
            for (int p = 0; p < 3; p++)
            {
                // For p = 0, 1 and 2, y is 2, 0 and -2. Part p shares a row with outline p and
                // carries m_id = p. Outlines are half-transparent black.
                GameObject _outline = f_Make("Outline" + i + "_" + p, 2, 2 - 2 * p, 0, _location);
                f_Sprite(_outline, "outline" + i + "_" + p).color = new Color(0, 0, 0, 0.5f);
                _outlines.Add(_outline);
                GameObject _part = f_Make("Part" + i + "_" + p, -5, 2 - 2 * p, 0, _location);
                _part.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                f_Sprite(_part, "part" + i + "_" + p);
                f_Collider(_part, "part", 1, 1);
                _part.AddComponent<C_Part>().m_id = p;
            }
            _game.ml_Puzzles.Add(_location);
            // Locations go into ml_Puzzles in index order and start switched off.
            _location.SetActive(false);
        }
    }

    public static GameObject GameObjectNamed(string _name)
    {
        // This returns the first object with that exact name, or null when none matches.
        return Engine.Objects.Find(o => o.name == _name);
    }
}
