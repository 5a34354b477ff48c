/*
 * Sets the background's SpriteRenderer sprite once, at start. In stories mode it picks one of six
 * backgrounds by stage-index band; otherwise it uses the map index stored in player prefs.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    private SpriteRenderer _backgroundSprite;
    public Sprite[] Backgrounds;
    public SceneType TypeOfScene;

    private void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        _backgroundSprite = this.gameObject.GetComponent<SpriteRenderer>();
        int typeBackground;
        if (TypeOfScene == SceneType.StoriesMode)
        {
            // Bands are twenty stages wide. Up to 20 gives 0, 21 to 40 gives 1, and so on up to 81
            // to 100 giving 4; anything above 100 gives 5, so Backgrounds needs at least six
            // entries. For example, stage 45 fails the <=40 test and gets 2.
            if (StageManager.Instance.StageIndex <= 20)
            {
                typeBackground = 0;
            }
            else if (StageManager.Instance.StageIndex <= 40 && StageManager.Instance.StageIndex > 20)
            {
                typeBackground = 1;
            }
            else if (StageManager.Instance.StageIndex <= 60 && StageManager.Instance.StageIndex > 40)
            {
                typeBackground = 2;
            }
            else if (StageManager.Instance.StageIndex <= 80 && StageManager.Instance.StageIndex > 60)
            {
                typeBackground = 3;
            }
            else if (StageManager.Instance.StageIndex <= 100 && StageManager.Instance.StageIndex > 80)
            {
                typeBackground = 4;
            }
            else
            {
                typeBackground = 5;
            }



            _backgroundSprite.sprite = Backgrounds[typeBackground];
        }
        else
        {
            // The stored map value indexes Backgrounds directly, so it must be within the array's
            // length.
            _backgroundSprite.sprite = Backgrounds[PlayerPrefsManager.Instance.GetMap];
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
