/*
 * Groups Inspector-assigned references: player objects and movement tuning, audio clips, three
 * background themes, GUI sprites, camera, pause menu, star requirements and add-on sprites.
 * GameAreaObjects is a MonoBehaviour with no logic of its own; each field is a [Serializable]
 * plain class, so Unity shows it as a labelled foldout and saves its values with the scene or
 * prefab. Renaming a field drops its saved Inspector value unless the old name is kept with
 * FormerlySerializedAs.
 */
using UnityEngine;

/// <summary>
/// Object fields left unassigned in the Inspector stay null at run time.
/// </summary>
public class GameAreaObjects : MonoBehaviour
{
    [Header("Player Components")] public PlayerPublicComponents playerPubilcComponents;
    [Header("Player Audio Clips")] public PlayerAudioClips playerAudioClips;
    [Header("Efx Audio Clips")] public EfxAudioClips efxAudioClips;
    /// <summary>
    /// The three theme fields share one type, so each theme carries its own pair of parallax lists.
    /// </summary>
    [Header("Background Elements - 1")] public BackgroundPublicComponents firstTheme;
    [Header("Background Elements - 2")] public BackgroundPublicComponents secondTheme;
    [Header("Background Elements - 3")] public BackgroundPublicComponents thirdTheme;
    [Header("GUI elements")] public GamePublicGui gui;
    [Header("Camera elements")] public CameraPublicComponents cameraMain;
    [Header("Sounds Effects")] public SoundsPublicComponents soundsPublicComponents;
    [Header("Pause Elements")] public PauseComponents pauseComponents;
    [Header("Star Requiremnts")] public Requiremnts requirements;
    [Header("Add On Sprites")] public AddOnsSpriteComponents addOnsSpriteComponents;

    /// <summary>
    /// It has no Header, so the Inspector shows it directly below the Add On Sprites group.
    /// </summary>
    public GameObject audioSourcesGo;
}

/// <summary>
/// The classes below are not components; Unity's serializer creates and stores their instances
/// inside the GameAreaObjects component.
/// </summary>
[System.Serializable]
public class EfxAudioClips
{
    [Header("Player taking power up clip")]
    [Tooltip("Dzwiek wziecia powr-upu")]
    public AudioClip powerUp;

    [Header("Player glue audio clip")]
    [Tooltip("Dzwiek przyklejenia")]
    public AudioClip glue;
}

[System.Serializable]
public class PlayerAudioClips
{
    [Header("Player run audio clip")]
    [Tooltip("Dzwiek biegu")]
    public AudioClip run;

    [Header("Player fly audio clip")]
    [Tooltip("Dzwiek latania")]
    public AudioClip fly;

    [Header("Player collision audio clip")]
    [Tooltip("Dzwiek kolizji")]
    public AudioClip collision;

    [Header("Player fire audio clip")]
    [Tooltip("Dzwiek spalenia")]
    public AudioClip fire;
}

[System.Serializable]
public class PlayerPublicComponents
{
    [Header("Player")]
    [Tooltip("Referencja do playera")]
    public GameObject player;

    [Header("Player Smoke")]
    [Tooltip("Particle for player smoke")]
    public GameObject smoke;

    [Header("Player Electric")]
    [Tooltip("Particle for player electric")]
    public GameObject electric;

    [Header("Robot Elements")]
    [Tooltip("Robot Elements")]
    public System.Collections.Generic.List<GameObject> robotElements;

    [Header("Fire Particle")]
    [Tooltip("Robot fire particle")]
    public GameObject fireParticle;

    /// <summary>
    /// Range only clamps the Inspector slider; values set from code are not held to 1 to 30.
    /// </summary>
    [Header("Acceleration Y")]
    [Tooltip("Przyspieszenie Y")]
    [Range(1.0f, 30.0f)]
    public float accelerationY;

    [Header("Acceleration X")]
    [Tooltip("Przyspieszenie X")]
    [Range(1.0f, 10.0f)]
    public float accelerationX;

    /// <summary>
    /// Both max speed fields share the 1 to 10 slider range, which again limits only Inspector
    /// edits.
    /// </summary>
    [Header("Max speed X")]
    [Tooltip("max speed")]
    [Range(1.0f, 10.0f)]
    public float maxSpeedX;

    [Header("Max speed Y")]
    [Tooltip("max speed")]
    [Range(1.0f, 10.0f)]
    public float maxSpeedY;

    [Header("Add on Particle")]
    [Tooltip("Robot add on particle")]
    public GameObject addOnParticle;

    [Header("Collision Particle")]
    [Tooltip("Robot collision particle")]
    public GameObject collisionParticle;

    [Header("Live light Particle")]
    [Tooltip("Robot live light particle")]
    public GameObject liveLight;

    [Header("Robot time Particle")]
    [Tooltip("Robot time light particle")]
    public GameObject timeLight;

    [Header("Robot destroy Particle")]
    [Tooltip("Robot destroy light particle")]
    public GameObject destroyLight;

    [Header("Robot swap gravity Particle")]
    [Tooltip("Robot swap gravity light particle")]
    public GameObject swapGravityLight;

    [Header("Robot coin magnes Particle")]
    [Tooltip("Robot coin magnes light particle")]
    public GameObject coinMagnesLight;
}

[System.Serializable]
public class BackgroundPublicComponents
{
    /// <summary>
    /// On a List, Range applies to each element, so every speed gets a -20 to 20 slider while the
    /// list length stays free.
    /// </summary>
    [Header("Background Speed")]
    [Tooltip("Prędkość z jaką obiekt się porusza względem tła")]
    [Range(-20f, 20f)]
    public System.Collections.Generic.List<float> parallaxBackgroundSpeed;

    /// <summary>
    /// Each factor gets a 0 to 1 slider; its list length is set separately from
    /// parallaxBackgroundSpeed, and nothing here keeps the two equal.
    /// </summary>
    [Header("Background Factor")]
    [Tooltip(
        "Współczynnik, który przy odpowiednik parametrach definiuje: 0 - normalna prędkość, 1 - brak ruchu")]
    [Range(0, 1)]
    public System.Collections.Generic.List<float> parallaxBackgroundFactor;
}

[System.Serializable]
public class GamePublicGui
{
    [Header("Break")]
    [Tooltip("Hamulec, grafika")]
    public Sprite handBreakButton;

    [Header("Fly")]
    [Tooltip("Latanie, grafika")]
    public Sprite flyButton;

    [Header("Time Icon")]
    [Tooltip("ikonka czasu")]
    public Sprite timeIcon;

    [Header("Money")]
    [Tooltip("ikonka monet")]
    public Sprite coinIcon;

    [Header("Money White Bar")]
    [Tooltip("biały pasek, tło do odliczania zebranych monet")]
    public Sprite moneyWhiteBar;

    [Header("Live Bar - internal part")]
    [Tooltip("pasek życia. Wewnętrzna część")]
    public Sprite playerInternalLiveBar;

    [Header("Live Bar - external part")]
    [Tooltip("pasek życia. Zewnętrzna część")]
    public Sprite playerExternalLiveBar;
}

[System.Serializable]
public class CameraPublicComponents
{
    [Header("Camera Target")]
    [Tooltip("Referencja do targetu kamery. Obiekt za którym kamera ma podążać.")]
    public GameObject cameraTarget;

    [Header("Camera")]
    [Tooltip("Referencja do kamery")]
    public GameObject mainCamera;
}

[System.Serializable]
public class SoundsPublicComponents
{
    [Header("Audio Source")]
    [Tooltip("Kontroler dzwieku.")]
    public AudioSource audioSource;

    [Header("Audio Clip - player steps")]
    [Tooltip("Dzwiek krokow playera")]
    public AudioClip audioClip;
}

[System.Serializable]
public class PauseComponents
{
    /// <summary>
    /// Header and Tooltip attach only to star1; star2 and star3 follow under the same heading with
    /// default labels.
    /// </summary>
    [Header("Stars")]
    [Tooltip("Gwiazdki")]
    public GameObject star1;

    public GameObject star2;
    public GameObject star3;

    /// <summary>
    /// The Stars heading repeats three times, so only the tooltip on the first field of each trio
    /// tells the groups apart.
    /// </summary>
    [Header("Stars")]
    [Tooltip("Gwiazdki niezdobyte")]
    public GameObject star1Unachieved;

    public GameObject star2Unachieved;
    public GameObject star3Unachieved;

    [Header("Stars")]
    [Tooltip("Gwiazdki animacja")]
    public GameObject star1Anim;

    public GameObject star2Anim;
    public GameObject star3Anim;

    [Header("Live Internal")]
    [Tooltip("Pasek zycia, wewnetrzny")]
    public GameObject liveInternal;

    /// <summary>
    /// TextMesh is the legacy mesh-rendered text component, not a UI Text element.
    /// </summary>
    [Header("Pause Coin Text")]
    [Tooltip("liczba monet")]
    public TextMesh coinText;

    [Header("Pause Time Text")]
    [Tooltip("czas")]
    public TextMesh timeText;

    [Header("Whole object")]
    [Tooltip("obiekt menu pauzy")]
    public GameObject pauseComponent;

    [Header("play button")]
    [Tooltip("przycisk play w menu pause")]
    public GameObject play;

    /// <summary>
    /// This field has a Header but no Tooltip, so hovering it shows nothing.
    /// </summary>
    [Header("extra money")]
    public GameObject extraMoney;
}

[System.Serializable]
public class Requiremnts
{
    [Header("Gold Time Text")]
    [Tooltip("czas na zloto")]
    public TextMesh goldTime;

    [Header("Silver Time Text")]
    [Tooltip("czas na srebro")]
    public TextMesh silverTime;

    [Header("Bronze Time Text")]
    [Tooltip("czas na braz")]
    public TextMesh bronzeTime;

    [Header("Game Type")]
    [Tooltip("tryb gry")]
    public TextMesh gameType;

    [Header("Level Number")]
    [Tooltip("numer levelu")]
    public TextMesh levelNumber;

    /// <summary>
    /// life and requirements hold whole GameObjects, unlike the TextMesh labels above.
    /// </summary>
    [Header("life")]
    [Tooltip("life")]
    public GameObject life;

    [Header("requirements")]
    [Tooltip("requirements")]
    public GameObject requirements;
}

/// <summary>
/// Without Header or Tooltip attributes, the Inspector labels each renderer by its field name
/// alone.
/// </summary>
[System.Serializable]
public class AddOnsSpriteComponents
{
    public SpriteRenderer life;
    public SpriteRenderer speed;
    public SpriteRenderer destroy;
    public SpriteRenderer magnes;
    public SpriteRenderer swapGravity;
    public SpriteRenderer time;
}
