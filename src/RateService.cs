/*
 * Shows the rating prompt on the menu the first time in a session that the stored start count is
 * exactly 2, and exposes a lazily found instance.
 */
using UnityEngine;
public class RateService : MonoBehaviour
{
    public GameObject rateGo;
    public TextMesh title;
    public TextMesh rateButton;

    /// <summary>
    /// Static, so it outlives scene reloads and limits the prompt to once per app session.
    /// </summary>
    private static bool wasTriggered = false;
    private static RateService INSTANCE;
    private static readonly object padlock = new object();
    /**
     * Init rating Service on Main Menu again
     */

    void Start()
    {
        initRating();
    }

    private void initRating()
    {
        if (PlayerPrefsManager.getNumberOfStarts() == 2 && !wasTriggered)
        {
            // Both texts get the same sorting order before the prompt is shown, and the menu touch
            // manager is switched into rating mode.
            title.GetComponent<Renderer>().sortingOrder = 504;
            rateButton.GetComponent<Renderer>().sortingOrder = 504;
            rateGo.SetActive(true);
            MenuController.getInstance.getMenuTouchManager().enableRating();
            wasTriggered = true;
        }
    }

    public void turnOffRating()
    {
        rateGo.SetActive(false);
    }

    public static RateService getInstance
    {
        get
        {
            lock (padlock)
            { // needed since Awake() is too late and Instance(Get) could be called before Awake()
                // Unity compares a destroyed object as null, so a fresh lookup runs after the
                // cached instance is destroyed.
                if (INSTANCE == null)
                {
                    INSTANCE = FindObjectOfType(typeof(RateService)) as RateService;
                }
                return INSTANCE;
            }
        }
    }
}
