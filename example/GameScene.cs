/*
 * Builds the game's scene in code. Load creates the save folder, sets a 1080x1920 screen and hands
 * Build to Engine.LoadScene. Build makes the prefabs first. It then adds one object per scene type
 * and per concrete Command subclass, UI's panels, the default block holder and TitleUI's Animator.
 * Only after that does it run Fill over all of them, so every scene object exists before any
 * reference is resolved. Last, DataManager is loaded from JSON and each block set receives the
 * made shapes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DraronexFramework.MVC;
using PelviNia.AndroidNativeAudio;

/// <summary>
/// Does what the engine does with the scene file: one object per scene component, reference fields
/// set by type as the inspector would, widgets as children named after their fields, prefabs with
/// blank art, and DataManager filled from GameData.json.
/// </summary>
public class GameScene
{
    // The scene's own objects; UI's panels are added under UI, DefaultBlockHolder under BlockHolder.
    static readonly Type[] SceneTypes =
    {
        typeof(UI), typeof(DataManager), typeof(ADSManager), typeof(IAPManager), typeof(SocialManager),
        typeof(ShareManager), typeof(AnalyticsManager), typeof(CrossPromotionSDKEvents),
        typeof(ANAMusicBackgroundPause), typeof(BlockHolder), typeof(CreatureManager), typeof(CreatureHolder),
        typeof(SnapFitCamera), typeof(BackGround), typeof(SoundEffector), typeof(BGMPlayer),
        typeof(SceneParticleGenerator), typeof(FPSCalculator), typeof(DynamicScript), typeof(Loader),
        typeof(GameController)
    };

    // Made from prefabs while playing, never placed in the scene.
    static readonly Type[] RuntimeTypes = { typeof(Block), typeof(Creature) };

    // Block shapes by the angle that turns them onto themselves.
    static readonly float[] ShapeSymmetries = { 90f, 120f, 180f };

    /// <summary>
    /// Holds every component made by Add, in creation order. Get and Reference search it, so the
    /// first match wins. Widgets made during Fill are never added.
    /// </summary>
    readonly List<Component> sceneComponents = new List<Component>();
    /// <summary>
    /// Keyed by the field name that should receive the prefab.
    /// </summary>
    readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    readonly List<Block> shapes = new List<Block>();

    public static GameScene Load(string saveDirectory)
    {
        Directory.CreateDirectory(saveDirectory);
        Engine.PersistentDataPath = saveDirectory;
        Engine.SetScreen(1080, 1920);
        GameScene scene = new GameScene();
        Engine.LoadScene(scene.Build);
        return scene;
    }

    public T Get<T>() where T : Component
    {
        // "c is T" also matches subclasses; when nothing matches, First throws
        // InvalidOperationException.
        return (T)sceneComponents.First(c => c is T);
    }

    void Build()
    {
        // Prefabs come first because Fill looks them up by field name.
        MakePrefabs();

        foreach (Type type in SceneTypes.Concat(CommandTypes()))
        {
            Add(new GameObject(type.Name), type);
            if (type == typeof(UI))
            {
                // GetFields lists public fields only. Each UIComponent field becomes a child of UI
                // named after the field, which is where Click paths start.
                foreach (FieldInfo field in typeof(UI).GetFields().Where(f => typeof(UIComponent).IsAssignableFrom(f.FieldType)))
                {
                    Add(Child(Get<UI>().transform, field.Name), field.FieldType);
                }
            }
        }
        Add(Child(Get<BlockHolder>().transform, "defaultBlockHolder"), typeof(DefaultBlockHolder));
        Get<TitleUI>().gameObject.AddComponent<Animator>();

        foreach (Component component in sceneComponents.ToList())
        {
            Fill(component);
        }

        DataManager dataManager = Get<DataManager>();
        // Reads GameData.json from beside the program. Keys present in it overwrite fields; all
        // others are kept, including the references Fill set.
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "GameData.json")), dataManager);
        foreach (BlockSetData blockSetData in dataManager.blockSetDatas)
        {
            // Each set starts with a square and then mixes the shapes; Reset shuffles all but the first.
            blockSetData.blockSetPrefabs = Enumerable.Range(0, shapes.Count * 2).Select(i => shapes[i % shapes.Count]).ToArray();
        }
    }

    static IEnumerable<Type> CommandTypes()
    {
        // Sorted by name, so objects are made in the same order whatever order reflection returns.
        return typeof(Command).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Command)) && !t.IsAbstract).OrderBy(t => t.Name);
    }

    void Add(GameObject gameObject, Type type)
    {
        sceneComponents.Add(gameObject.AddComponent(type));
    }

    static GameObject Child(Transform parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent, false);
        return child;
    }

    // Sets every empty reference field: a prefab of that name, a scene object of that type, a component
    // of that type on the object itself, or else a new child named after the field.
    void Fill(Component component)
    {
        foreach (FieldInfo field in SerializedFields(component.GetType()))
        {
            // A field already holding a live object is kept; Unity's null check also treats
            // destroyed objects as empty.
            if (field.GetValue(component) is UnityEngine.Object value && value != null)
            {
                continue;
            }
            // LanguageUIButton arrays get one button per language. Other arrays reach Reference,
            // which returns null for them, so they stay as they were.
            if (field.FieldType.IsArray && field.FieldType.GetElementType() == typeof(LanguageUIButton))
            {
                field.SetValue(component, LanguageButtons(component.transform));
                continue;
            }

            object reference = Reference(component, field);
            if (reference != null)
            {
                field.SetValue(component, reference);
            }
        }
    }

    object Reference(Component owner, FieldInfo field)
    {
        Type type = field.FieldType;
        // A prefab of the field's name wins over type: GameObject fields get the prefab itself,
        // and component fields get its component of that type.
        if (prefabs.TryGetValue(field.Name, out GameObject prefab))
        {
            return type == typeof(GameObject) ? (object)prefab : prefab.GetComponent(type);
        }
        // Other GameObject fields get a new child with a Renderer.
        if (type == typeof(GameObject))
        {
            GameObject child = Child(owner.transform, field.Name);
            child.AddComponent<Renderer>();
            return child;
        }
        // Non-component fields, and Block or Creature fields, are left empty.
        if (!typeof(Component).IsAssignableFrom(type) || RuntimeTypes.Contains(type))
        {
            return null;
        }

        // Exact type first, then any subclass.
        Component existing = sceneComponents.FirstOrDefault(c => c.GetType() == type) ?? sceneComponents.FirstOrDefault(c => type.IsInstanceOfType(c));
        if (existing != null)
        {
            return existing;
        }
        Component own = owner.GetComponent(type);
        // Skips the owner itself and Transform, which every object has. Transform and
        // RectTransform fields therefore fall to Widget and get a new child's transform.
        if (own != null && own != owner && !(own is Transform))
        {
            return own;
        }
        return Widget(Child(owner.transform, field.Name), type);
    }

    Component Widget(GameObject gameObject, Type type)
    {
        // Buttons carry their own image and button, as the button prefabs do.
        if (type.GetField("button") != null)
        {
            // GetField sees public fields only. The Button added here is what the widget's own
            // Fill later finds through owner.GetComponent.
            gameObject.AddComponent<Image>();
            gameObject.AddComponent<Button>();
        }
        if (type == typeof(UnderBannerButton))
        {
            Child(gameObject.transform, "FreeCharacterText").AddComponent<TextMeshProUGUI>();
            Child(gameObject.transform, "LikeText").AddComponent<TextMeshProUGUI>();
        }
        Component widget = type == typeof(Transform) || type == typeof(RectTransform) ? gameObject.transform : gameObject.AddComponent(type);
        // Recurses: the widget's own empty fields are filled the same way, which can add deeper
        // children.
        Fill(widget);
        return widget;
    }

    LanguageUIButton[] LanguageButtons(Transform parent)
    {
        List<LanguageUIButton> buttons = new List<LanguageUIButton>();
        // One child per GameLanguage value, named after it, eleven in all.
        foreach (GameLanguage language in Enum.GetValues(typeof(GameLanguage)))
        {
            LanguageUIButton button = (LanguageUIButton)Widget(Child(parent, language.ToString()), typeof(LanguageUIButton));
            button.language = language;
            buttons.Add(button);
        }
        return buttons.ToArray();
    }

    static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        // Climbs base classes until MonoBehaviour or Component, so fields declared in the game's
        // own base classes are filled too.
        for (; type != null && type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                {
                    yield return field;
                }
            }
        }
    }

    void MakePrefabs()
    {
        foreach (float symmetry in ShapeSymmetries)
        {
            shapes.Add(BlockPrefab(symmetry));
        }

        GameObject creature = new GameObject("Creature");
        creature.AddComponent<Creature>();
        Prefab("creaturePrefab", creature);

        foreach (string effect in new[] { "fittingEffectPrefab", "coinEffectPrefab", "fittingFailEffectPrefab" })
        {
            GameObject gameObject = new GameObject(effect);
            gameObject.AddComponent<ParticleEffector>();
            Prefab(effect, gameObject);
        }
        Prefab("swapEffectPrefab", new GameObject("swapEffect"));
        Prefab("unlockEffect", new GameObject("unlockEffect"));
    }

    Block BlockPrefab(float symmetry)
    {
        GameObject gameObject = new GameObject("Block" + symmetry);
        Block block = gameObject.AddComponent<Block>();
        // fittingAngle takes the symmetry, for example 120 for Block120; every shape has height 1.
        block.fittingAngle = symmetry;
        block.height = 1f;
        block.shape = Child(gameObject.transform, "Shape").transform;
        block.topRenderer = Child(block.shape, "Top").AddComponent<Renderer>();
        block.sideRenderer = Child(block.shape, "Side").AddComponent<Renderer>();
        block.creature = Child(gameObject.transform, "Creature").AddComponent<Creature>();
        block.fittingLine = Child(gameObject.transform, "FittingLine").AddComponent<FittingLine>();
        block.fittingLine2 = Child(gameObject.transform, "FittingLine2").AddComponent<FittingLine>();
        Engine.MakePrefab(gameObject);
        return block;
    }

    void Prefab(string name, GameObject gameObject)
    {
        Engine.MakePrefab(gameObject);
        // A repeated name replaces the earlier prefab.
        prefabs[name] = gameObject;
    }
}
