/*
 * Builds the game's scene in code. Build creates an inactive root, hangs every manager, UI root,
 * popup and world-map object under it and fills their references. It then activates the root, so
 * each Awake runs with its references already set. Prefabs sit under a separate root that is never
 * activated, so their scripts do not run and they serve as templates to copy. Wire gives each
 * serialized reference that is still empty a blank child named after the field. The Build helpers
 * then set the fields whose contents the game reads: list lengths, paths, tutorial pages, popup
 * events and animation settings. Start comes first: it loads PlayerPrefs from the given file,
 * signs in, seeds Random and calls Build.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds in code the objects the game's scene holds: one GameObject a manager, the UI roots, the
/// popups, the world map with its two motion paths and the prefabs the scripts pool or instantiate.
/// Art is a blank placeholder.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Prefabs live under an inactive root, as assets that never run themselves.
    /// </summary>
    static GameObject s_Prefabs;

    /// <summary>
    /// Points PlayerPrefs at the file, seeds Random and builds the scene; the first frame starts it.
    /// </summary>
    public static void Start(string prefsFile, int seed)
    {
        // Reload reads the values from the file just set, so a session starts from the prefs that
        // file holds.
        PlayerPrefs.FilePath = prefsFile;
        PlayerPrefs.Reload();
        GPGS_Manager.Instance.SignIn();
        // Random is seeded before any scene script exists, so a run given the same seed and the
        // same commands draws the same colours.
        UnityEngine.Random.InitState(seed);
        Build();
    }

    public static void Build()
    {
        GameObject root = new GameObject("Scene");
        // The root stays inactive while it is filled, so no Awake or OnEnable runs on a half-wired
        // object; Build activates it at its very end.
        root.SetActive(false);
        s_Prefabs = new GameObject("Prefabs");
        // The prefab root is never activated or parented to the scene, so components placed on
        // prefabs never run.
        s_Prefabs.SetActive(false);

        GameManager gm = Add<GameManager>("GameManager", root);
        // Wire fills GameManager's references first; any field assigned afterwards, such as
        // m_WorldMap, replaces whatever placeholder Wire gave it.
        Wire(gm);
        Add<Cheat>("Cheat", root);
        Add<ObjectPool>("ObjectPool", root);
        Add<Timechk>("Timechk", root);

        UI_Main main = Wire(Add<UI_Main>("UI_Main", root));
        main.m_GameState = GAMESTATE.Main;
        main.Particle_Light = new[] { Obj("Particle_Light", main.gameObject) };
        main.gameObject.AddComponent<LoadingLog>().m_Label = main.Porcess_txt;

        GameObject world = Obj("WorldMap", root);
        // m_WorldMap is the object Commands.Show checks to decide whether to list the stages.
        gm.m_WorldMap = world;
        WorldMapUI worldUI = Wire(Add<WorldMapUI>("UI_WorldMap", root));
        worldUI.m_GameState = GAMESTATE.WorldMap;
        BuildWorldMap(world);

        GameObject threeMatch = Obj("ThreeMatch", root);
        UI_ThreeMatch matchUI = BuildMatchUI(root, threeMatch);
        BuildMatch(root, threeMatch);

        // The three UI roots in the order Main, WorldMap, ThreeMatch, each tagged above with its
        // GAMESTATE.
        gm.m_UIRootInfo = new List<UI_Base> { main, worldUI, matchUI };
        // The tutorial hangs under the match UI root, so it can show only while that root is
        // active.
        BuildTutorial(matchUI.gameObject);
        BuildPopups(root);
        BuildAnimations(root, world);

        root.SetActive(true);
    }

    static void BuildWorldMap(GameObject world)
    {
        StageItemManager stages = Add<StageItemManager>("StageItemManager", world);
        stages.worldmap = world;
        stages.panel = Add<UIPanel>("Panel", world);
        stages.arrivedeffect = Add<ParticleSystem>("ArrivedEffect", world);
        stages.Character = Obj("Truck", world);
        stages.part = new GameObject[2];
        stages.motionPath = new MotionPath[2];
        for (int i = 0; i < 2; i++)
        {
            stages.part[i] = Obj("Part" + i, world);
            // Part i is raised 3 units per index, so the two parts sit at y 0 and y 3.
            stages.part[i].transform.localPosition = new Vector3(0f, 3f * i, 0f);
            MotionPath path = Add<MotionPath>("MotionPath" + i, stages.part[i]);
            path.controlPoints = new Vector3[6];
            for (int j = 0; j < 6; j++)
            {
                // Six points zigzag upward: x alternates -0.5 and 0.5 while y climbs 0.5 a point.
                // This gives (-0.5,0), (0.5,0.5), (-0.5,1) and so on up to (0.5,2.5).
                path.controlPoints[j] = new Vector3(j % 2 == 0 ? -0.5f : 0.5f, 0.5f * j, 0f);
            }
            stages.motionPath[i] = path;
        }
        stages.TestPath = stages.motionPath[0];

        // The stage button is a prefab held by StageItemManager; Wire fills its references before
        // the three star sprites are set.
        StageItem item = Wire(Add<StageItem>("StageItem", s_Prefabs));
        item.m_Stars = new[] { Add<UISprite>("Star1", item.gameObject), Add<UISprite>("Star2", item.gameObject), Add<UISprite>("Star3", item.gameObject) };
        GoldBox box = Wire(Add<GoldBox>("GoldBox", item.gameObject));
        box.gameObject.SetActive(false);
        // m_OpenGoldBox exists because Wire filled it with a blank child; both the box and its
        // open state start hidden.
        box.m_OpenGoldBox.AddComponent<OpenGoldBox>();
        box.m_OpenGoldBox.SetActive(false);
        item.cgoldbox = box;
        stages.StageItem = item;

        Background bg = Add<Background>("Background", world);
        bg.gameObject.AddComponent<SpriteRenderer>();
        bg.m_ListBG = new List<Sprite> { Blank("bg") };
    }

    static UI_ThreeMatch BuildMatchUI(GameObject root, GameObject threeMatch)
    {
        UI_ThreeMatch ui = Add<UI_ThreeMatch>("UI_ThreeMatch", root);
        ui.m_GameState = GAMESTATE.ThreeMatch;
        ui.ThreeMatch_Obj = threeMatch;
        ui.m_ListGoalItem = new List<GoalItem>();
        for (int i = 0; i < 4; i++)
        {
            ui.m_ListGoalItem.Add(Wire(Add<GoalItem>("Goal" + (i + 1), ui.gameObject)));
        }
        ui.List_CashItemLabel = new List<UILabel>();
        ui.List_CashItemPlus = new List<GameObject>();
        ui.List_CashItem = new List<GameObject>();
        ui.List_CashItemUnLockEffect = new List<GameObject>();
        // Entry i of each of the four cash lists belongs to button C_Item(i+1), so the lists keep
        // the same length and order.
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Obj("C_Item" + (i + 1), ui.gameObject);
            ui.List_CashItemLabel.Add(Add<UILabel>("Count", button));
            ui.List_CashItemPlus.Add(Obj("Plus", button));
            ui.List_CashItem.Add(Obj("Lock", button));
            ui.List_CashItemUnLockEffect.Add(Obj("UnLockEffect", button));
        }
        // One value per cash button, in button order.
        ui.List_CashItemUnLock = new List<int> { 3, 5, 7 };

        // Every PF_ field of the match UI points at an object under the inactive prefab root.
        ui.PF_GetMissionItem = Add<UISprite>("GetMissionItem", s_Prefabs).gameObject;
        ui.PF_ScoreText = Add<UILabel>("ScoreText", s_Prefabs).gameObject;
        ui.PF_TextCombo = Wire(Add<Text_Ani>("TextCombo", s_Prefabs)).gameObject;
        ui.PF_TextBonus = Add<EffectRestore>("TextBonus", s_Prefabs).gameObject;
        ui.PF_GetStarEffect = Particles("GetStarEffect");
        ui.PF_StelePiece = Particles("StelePiece");
        ui.PF_MoveWarning = Add<EffectRestore>("MoveWarning", s_Prefabs).gameObject;
        ui.PF_Cash_Hammer = Add<Animation>("Cash_Hammer", s_Prefabs).gameObject;
        ui.PF_Cash_Bomb = Add<UISpriteAnimation>("Cash_Bomb", s_Prefabs).gameObject;
        ui.PF_Cash_Thunder = Add<Animation>("Cash_Thunder", s_Prefabs).gameObject;
        ui.PF_TextPlus = Obj("TextPlus", s_Prefabs);
        ui.PF_BonusStar = Obj("BonusStar", s_Prefabs);
        ui.PF_BonusCircle = Obj("BonusCircle", s_Prefabs);
        ui.PF_TruckText = Obj("TruckText", s_Prefabs);
        // Wire runs last here, so it fills only the references the lines above left empty.
        Wire(ui);
        return ui;
    }

    static void BuildMatch(GameObject root, GameObject threeMatch)
    {
        MatchManager match = Add<MatchManager>("MatchManager", root);
        match.GameField = Obj("GameField", threeMatch).transform;
        // Cells sit at x * BoardWidth and -y * BoardHeight. Shifting the field by -4 widths and +4
        // heights therefore puts the middle cell of a 9 by 9 grid, cell 4,4, at the ThreeMatch
        // origin.
        match.GameField.localPosition = new Vector3(-4f * MatchDefine.BoardWidth, 4f * MatchDefine.BoardHeight, 0f);
        match.PF_Items = new List<GameObject>();
        // One entry per kind in EnumUtil.GetValues order. Kinds without a piece class add null, so
        // later kinds keep their positions.
        foreach (ItemType type in EnumUtil.GetValues<ItemType>())
        {
            match.PF_Items.Add(Piece(type));
        }
        match.PF_BottleCage = Add<BottleCagePanel>("BottleCage", s_Prefabs).gameObject;
        Add<MissionManager>("MissionManager", root);
        Add<AbilityManager>("AbilityManager", root);

        EffectManager effects = Add<EffectManager>("EffectManager", root);
        ItemEffect itemEffect = Wire(Add<ItemEffect>("ItemEffect", s_Prefabs));
        itemEffect.m_ListColor = new List<Color> { new Color(1f, 0.5f, 0f), Color.red, Color.yellow, new Color(1f, 0f, 1f), Color.blue, Color.green };
        effects.PF_ItemEffect = itemEffect.gameObject;
        effects.PF_LineBomb = Particles("LineBomb");
        effects.PF_TimeBomb = Particles("TimeBomb");
        effects.PF_Spiral = Particles("Spiral");
        effects.PF_Hammer = Particles("Hammer");
    }

    /// <summary>
    /// One prefab a piece kind: its component, a SpriteRenderer and six blank colour sprites; kinds
    /// without a piece class get none.
    /// </summary>
    static GameObject Piece(ItemType type)
    {
        Type component;
        switch (type)
        {
            case ItemType.Normal: component = typeof(NormalItem); break;
            case ItemType.Line_X: component = typeof(LineXItem); break;
            case ItemType.Line_Y: component = typeof(LineYItem); break;
            case ItemType.Line_C: component = typeof(LineCItem); break;
            case ItemType.Rainbow: component = typeof(RainbowItem); break;
            case ItemType.Mystery: component = typeof(MysteryItem); break;
            case ItemType.Key: component = typeof(KeyItem); break;
            case ItemType.TimeBomb: component = typeof(TimeBombItem); break;
            case ItemType.Spiral: component = typeof(SpiralItem); break;
            case ItemType.JellyMon: component = typeof(JellyMon); break;
            default: return null;
        }
        GameObject piece = Obj(type.ToString(), s_Prefabs);
        piece.AddComponent<SpriteRenderer>();
        Item item = (Item)piece.AddComponent(component);
        // One blank sprite per colour, named after the kind plus an index, such as "Line_X0".
        item.m_ListSprite = Sprites(type.ToString(), MatchDefine.MaxColor);
        if (item is TimeBombItem bomb)
        {
            // The time bomb's countdown label, whose text Commands.Show prints after "time bomb".
            bomb.m_TextMesh = Add<TMPro.TextMeshPro>("Count", piece);
        }
        else if (item is RainbowItem rainbow)
        {
            rainbow.ani_Rainbow = piece.AddComponent<Animator>();
            rainbow.pt_Rainbow = Particles("RainbowEffect").GetComponent<ParticleManager>();
        }
        else if (item is JellyMon jelly)
        {
            Add<UI2DSpriteAnimation>("EatAnimation", piece);
            Obj("TouchEffect", piece).AddComponent<ParticleSystem>();
            // Six eat lists of three frames each, plus six frames for the full state.
            jelly.List_EatSprite_1 = Sprites("eat1_", 3);
            jelly.List_EatSprite_2 = Sprites("eat2_", 3);
            jelly.List_EatSprite_3 = Sprites("eat3_", 3);
            jelly.List_EatSprite_4 = Sprites("eat4_", 3);
            jelly.List_EatSprite_5 = Sprites("eat5_", 3);
            jelly.List_EatSprite_6 = Sprites("eat6_", 3);
            jelly.List_FullEatSprite = Sprites("full", 6);
        }
        return piece;
    }

    static void BuildTutorial(GameObject matchUI)
    {
        TutorialManager tutorial = Add<TutorialManager>("TutorialManager", matchUI);
        // Wire supplies the page parts (Root, TalkBox, Finger, Arrow, buttons, Character) that are
        // moved under Root below.
        Wire(tutorial);
        Add<UILabel>("TalkText", tutorial.TalkBox.gameObject);
        Add<UILabel>("NextText", tutorial.Btn_Next);
        Add<UILabel>("SkipText", tutorial.Btn_Skip);
        // The page's parts live under Root, so hiding Root hides the page.
        foreach (Component part in new Component[] { tutorial.TalkBox, tutorial.Finger, tutorial.Arrow.transform, tutorial.Btn_Next.transform, tutorial.Btn_Skip.transform, tutorial.Character.transform })
        {
            part.transform.SetParent(tutorial.Root.transform, false);
        }
        // Root starts hidden; Commands.Covered treats pieces as covered only while it is active.
        tutorial.Root.SetActive(false);
        tutorial.PF_Mask = Add<UIMask>("Mask", s_Prefabs).gameObject;
        tutorial.List_Mask = new List<GameObject>();
        tutorial.List_TutoInfo = new List<TutorialInfo>();

        TutorialInfo swap = Add<TutorialInfo>("Tutorial1_0", tutorial.gameObject);
        swap.m_Stage = 1;
        swap.m_Page = 0;
        swap.m_TalkBox_Hight = 340f;
        swap.m_TextTableIndex = 300;
        // The two masked cells, 4,5 and 4,4, are vertical neighbours, so swapping them is a legal
        // move, and both are marked touchable.
        swap.List_MaskBoard = new List<BoardInfo>
        {
            new BoardInfo { coordinate = new Vector2(4, 5), touch = true },
            new BoardInfo { coordinate = new Vector2(4, 4), touch = true },
        };
        swap.List_MaskTarget = new List<TargetInfo>();
        swap.List_Seed = new List<ColorType> { ColorType.YELLOW, ColorType.ORANGE, ColorType.YELLOW };
        TutorialInfo next = Add<TutorialInfo>("Tutorial1_1", tutorial.gameObject);
        next.m_Stage = 1;
        next.m_Page = 1;
        next.m_TalkBox_Hight = 340f;
        next.m_TextTableIndex = 302;
        next.List_MaskBoard = new List<BoardInfo>();
        next.List_MaskTarget = new List<TargetInfo>();
        next.List_Seed = new List<ColorType>();
        // Pages are added in page order, 0 then 1.
        tutorial.List_TutoInfo.Add(swap);
        tutorial.List_TutoInfo.Add(next);
    }

    /// <summary>
    /// One inactive object a PopupType, in order, each closing through its Animator's events.
    /// </summary>
    static void BuildPopups(GameObject root)
    {
        Popup_Manager manager = Add<Popup_Manager>("Popup_Manager", root);
        // Popups are added in enum order because popup_list is read by (int)PopupType elsewhere,
        // as MatchManager does for the mission banner.
        foreach (PopupType type in EnumUtil.GetValues<PopupType>())
        {
            GameObject pop = Obj(type.ToString(), manager.gameObject);
            Animator animator = pop.AddComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController();
            if (type == PopupType.PopupMission)
            {
                pop.AddComponent<Banner_Pop>();
                // The mission banner maps only the TO_BOTTOM event; every other popup maps both
                // TO_BOTTOM and COMEBACK_GAME.
                animator.runtimeAnimatorController.Events["TO_BOTTOM"] = "Mission_Pop";
            }
            else
            {
                pop.AddComponent<Parent_Pop>();
                animator.runtimeAnimatorController.Events["TO_BOTTOM"] = "Popup_pop_WorldMap";
                animator.runtimeAnimatorController.Events["COMEBACK_GAME"] = "Popup_pop_Game";
            }
            // Clear and fail share GameResultPop; any type not listed in PopupComponent gets
            // NormalPop.
            Component c = pop.AddComponent(PopupComponent(type));
            Wire(c);
            Fill(c);
            // Every popup starts hidden.
            pop.SetActive(false);
            manager.popup_list.Add(pop);
        }
    }

    static Type PopupComponent(PopupType type)
    {
        switch (type)
        {
            case PopupType.PopupMission: return typeof(MissionPop);
            case PopupType.PopupOption: return typeof(OptionPop);
            case PopupType.PopupLanguage: return typeof(LanguagePop);
            case PopupType.PopupNotice: return typeof(NoticePop);
            case PopupType.PopupOneButton: return typeof(OneButtonPopup);
            case PopupType.PopupTwoButton: return typeof(TwoButtonPopup);
            case PopupType.PopupMissionReward: return typeof(MissionRewardPop);
            case PopupType.PopupRewardGold: return typeof(RewardGoldPop);
            case PopupType.PopupGateWay: return typeof(GateWayPop);
            case PopupType.PopupGameClear:
            case PopupType.PopupGameFail: return typeof(GameResultPop);
            case PopupType.PopupItemBuy: return typeof(ItemBuyPop);
            case PopupType.PopupPause: return typeof(PausePop);
            default: return typeof(NormalPop);
        }
    }

    /// <summary>
    /// The lists and helpers each popup indexes: mission menus, language flags, localized labels.
    /// </summary>
    static void Fill(Component c)
    {
        if (c is MissionPop mission)
        {
            for (int i = 0; i < 4; i++)
            {
                MissionMenu menu = Add<MissionMenu>("Menu" + (i + 1), mission.gameObject);
                // Menu i+1 gets i+1 icons, so Menu1 has one and Menu4 has four, each icon with its
                // own Count label.
                for (int j = 0; j <= i; j++)
                {
                    GameObject icon = Add<UISprite>("Icon" + (j + 1), menu.gameObject).gameObject;
                    Add<UILabel>("Count", icon);
                    menu.miconlist.Add(icon);
                }
                mission.missionmenu.Add(menu);
            }
        }
        else if (c is LanguagePop language)
        {
            foreach (TableDataManager.LOCALIZE_DATA_TYPE type in EnumUtil.GetValues<TableDataManager.LOCALIZE_DATA_TYPE>())
            {
                // One flag sprite per localization type, in enum order, named after that type.
                language.languagelist.Add(Add<UISprite>(type.ToString(), language.gameObject));
            }
            language.titletxt.gameObject.AddComponent<FontManager>();
        }
        else if (c is OptionPop option)
        {
            option.title.gameObject.AddComponent<FontManager>();
            option.chkeckon.gameObject.SetActive(false);
            // Each label carries its text table index on its TextLocalization.
            option.SaveText = Localized(option.gameObject, "SaveText", 192);
            option.LoadText = Localized(option.gameObject, "LoadText", 195);
            option.GetText = Localized(option.gameObject, "GetText", 185);
        }
        else if (c is MissionRewardPop reward)
        {
            reward.List_ItemSprite = new List<UISprite> { Add<UISprite>("Item1", reward.gameObject), Add<UISprite>("Item2", reward.gameObject) };
        }
    }

    static TextLocalization Localized(GameObject parent, string name, int index)
    {
        UILabel label = Add<UILabel>(name, parent);
        TextLocalization text = label.gameObject.AddComponent<TextLocalization>();
        text.m_TextIndex = index;
        return text;
    }

    /// <summary>
    /// The world map's animations (a jumping truck, a rocking sign, a flag, a wheel, a marker and a
    /// shared star effect) and the AnimationManager that starts them.
    /// </summary>
    static void BuildAnimations(GameObject root, GameObject world)
    {
        AnimationManager animations = Add<AnimationManager>("AnimationManager", root);
        // The truck is found by name, so BuildWorldMap must already have created it; Build calls
        // this method after that one.
        GameObject truck = world.transform.Find("Truck").gameObject;
        GameObject body = Obj("TruckBody", truck);
        body.AddComponent<Spring>();
        Jump jump = body.AddComponent<Jump>();
        jump.IsLoop = true;
        Rocking rocking = Add<Rocking>("Sign", world);
        rocking.IsLoop = true;
        Reverse reverse = Add<Reverse>("Flag", world);
        reverse.IsLoop = true;
        Add<Rotate>("Wheel", truck).Speed = 90f;
        Add<Follow>("Marker", world).FollowObj = truck;

        // The object is named StarShine because AnimationManager registers actors by object name,
        // and the star effect below asks for that name.
        MyTweenerActor shared = Add<MyTweenerActor>("StarShine", animations.gameObject);
        shared.IsPublicObj = true;
        GameObject shine = Obj("Shine", shared.gameObject);
        shine.AddComponent<UISprite>();
        TweenScale tween = shine.AddComponent<TweenScale>();
        tween.style = UITweener.Style.PingPong;
        tween.duration = 0.5f;
        tween.from = Vector3.one * 0.8f;
        // The shine pulses between scale 0.8 and 1.2, half a second each way.
        tween.to = Vector3.one * 1.2f;
        shared.Tweeners = new UITweener[0];
        shared.Images = new SpriteRenderer[0];
        shared.Sprites = new UISprite[0];
        animations.m_ListEffectActor = new List<MyTweenerActor> { shared };
        EffectActpr star = Add<EffectActpr>("StarEffect", world);
        star.EffectName = "StarShine";
        star.IsLoop = true;
        // OnPlay starts the looping entries of this list; the spring, wheel and marker are not in
        // it.
        animations.m_ListWorldAnimation = new List<WorldObjectAnimation> { jump, rocking, reverse, star };
    }

    static GameObject Particles(string name)
    {
        ParticleManager manager = Add<ParticleManager>(name, s_Prefabs);
        // Each particle prefab holds exactly one ParticleSystem, on its own object.
        manager.m_Particles = new[] { manager.gameObject.AddComponent<ParticleSystem>() };
        return manager.gameObject;
    }

    static List<Sprite> Sprites(string name, int count)
    {
        List<Sprite> list = new List<Sprite>();
        for (int i = 0; i < count; i++)
        {
            // Names run from index 0, so Sprites("eat1_", 3) gives eat1_0, eat1_1 and eat1_2.
            list.Add(Blank(name + i));
        }
        return list;
    }

    static Sprite Blank(string name)
    {
        return new Sprite(name);
    }

    static GameObject Obj(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays false keeps the new child's local transform at identity under its
        // parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Fills each unassigned serialized field of an engine or widget type with a blank child of that
    /// name, as a scene holds blank placeholders; null lists and arrays become empty.
    /// </summary>
    static T Wire<T>(T c) where T : Component
    {
        // Walks from the component's own type up to, but not including, MonoBehaviour.
        // DeclaredOnly makes each field appear once, at the class that declares it.
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields a scene would serialize are filled: those that are public or marked
                // SerializeField, and not marked HideInInspector or NonSerialized.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)) || f.IsDefined(typeof(NonSerializedAttribute)))
                {
                    continue;
                }
                object value = f.GetValue(c);
                Type ft = f.FieldType;
                // A Unity object is tested with its own null comparison, so a destroyed reference
                // counts as empty; any other value already set is kept.
                if (value is UnityEngine.Object o ? o != null : value != null)
                {
                    continue;
                }
                if (ft == typeof(GameObject))
                {
                    f.SetValue(c, Obj(f.Name, c.gameObject));
                }
                else if (ft == typeof(Transform))
                {
                    f.SetValue(c, Obj(f.Name, c.gameObject).transform);
                }
                else if (IsEngineOrWidget(ft))
                {
                    // Fields typed as game scripts are left null; only engine components and the
                    // types IsEngineOrWidget accepts get a child.
                    f.SetValue(c, Obj(f.Name, c.gameObject).AddComponent(ft));
                }
                else if (ft.IsArray)
                {
                    // Arrays become empty arrays of their element type and List<T> fields become
                    // new empty lists, so loops over them run zero times.
                    f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(c, Activator.CreateInstance(ft));
                }
            }
        }
        return c;
    }

    static bool IsEngineOrWidget(Type t)
    {
        // Accepts built-in components (Components that are not MonoBehaviours), any UIWidget, and
        // the few listed MonoBehaviour types the scripts reference.
        return typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t)
            || typeof(UIWidget).IsAssignableFrom(t) || t == typeof(UIPanel) || t == typeof(UIAnchor) || t == typeof(UIButton)
            || t == typeof(UIMask) || t == typeof(TMPro.TextMeshPro);
    }
}
