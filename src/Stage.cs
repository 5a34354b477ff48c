/*
 * Sets up one stage button on a stage-select map, using the object's name as the stage number.
 * Start hides the stars, labels the button and locks it. It then unlocks the button if the stage
 * is passed or is the single standby stage, and passed stages show one star. Pressing the button
 * stores the stage in StageManager and, through StageController, opens the stage detail or an
 * announcement. The button child is switched on and off by Unity's visibility callbacks.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stage : MonoBehaviour
{
    /// <summary>
    /// When set, Start also checks GetStagePlayLastOfMap and may add the _lockForLastStage overlay
    /// on top of this stage.
    /// </summary>
    [SerializeField]
    private bool _isStage20;
    
    private  Text _stageName;
    private  Button _stageButton;

    [SerializeField]
    private GameObject _star1;
    [SerializeField]
    private GameObject _star2;
    [SerializeField]
    private GameObject _star3;
    
    [SerializeField]
    private GameObject _lockForLastStage;

    private GameObject _lockFrame;

    private int _stageIndex;
    private int _standbyInData;
    private int _mapIndex;

    private void Start()
    {
        _star1.SetActive(false);
        _star2.SetActive(false);
        _star3.SetActive(false);
        // Only the first star sits under an active parent, because the holders of the second and
        // third stars are hidden entirely.
        _star2.transform.parent.gameObject.SetActive(false);
        _star3.transform.parent.gameObject.SetActive(false);
        
        _stageButton = transform.GetChild(0).gameObject.GetComponent<Button>();
        // The object name must be a plain integer such as "23", because int.Parse throws on
        // anything else.
        _stageIndex = int.Parse(gameObject.name);
        SetName();
        // Locking first and unlocking afterwards means a stage that is neither passed nor standby
        // stays locked.
        DeactiveButtonStage();
        if (IsStagePassed())
        {
            ActiveButtonStage();
            SetCupForPassStage();
        }
        else if (IsStageStandby())
        {
            ActiveButtonStage();
        }
        
        _stageButton.onClick.AddListener(StageButtonPress);
        
        if (_isStage20)
        {
            
            CheckForLastStageComplete();
        }
    }

    private bool IsStageStandby()
    {
        // GetStageStandby is a single index, so only one stage is on standby; it opens even though
        // it is not passed.
        if (PlayerPrefsManager.Instance.GetStageStandby == _stageIndex)
        {
            return true;
        }
        return false;
    }
    
    private bool IsStagePassed()
    {
        // Every stage up to the maximum passed index counts as passed. For example, a maximum of
        // 12 unlocks stages 1 to 12.
        if (_stageIndex <= PlayerPrefsManager.Instance.GetMaximumStagePassed)
        {
            return true;
        }
        return false;
    }

    private void CheckForLastStageComplete()
    {
        if (PlayerPrefsManager.Instance.GetStagePlayLastOfMap(_stageIndex))
        {
            GameObject lockStage = Instantiate(_lockForLastStage);
            lockStage.GetComponent<Image>().rectTransform.SetParent(transform);
            lockStage.GetComponent<Image>().rectTransform.localPosition = Vector3.zero;
            lockStage.GetComponent<Image>().SetNativeSize();
            // The 0.38 scale is applied after SetNativeSize, so the overlay ends up at 38% of its
            // sprite's pixel size.
            lockStage.GetComponent<Image>().rectTransform.localScale = Vector3.one * 0.38f;
        }
    }
    
    private void StageButtonPress()
    {
        AudioManager.Instance.PlayButtonClickSound();
        // The index is stored before any check, so StageManager holds it even when the stage is
        // locked.
        StageManager.Instance.StageIndex = _stageIndex;
        if (IsStageStandby() || IsStagePassed())
        {
            // Multiples of 20 are handled apart and skip SetMap, so opening them leaves the saved
            // map unchanged.
            if (_stageIndex % 20 == 0)
            {
                if (PlayerPrefsManager.Instance.GetStagePlayLastOfMap(_stageIndex))
                {
                    StageController.Instance.ShowCompleteAnnounce();
                }
                else
                {
                    StageController.Instance.ShowStageDetail();
                }
            }
            else
            {
                SetMap();
                PlayerPrefsManager.Instance.SetMap(_mapIndex);
                StageController.Instance.ShowStageDetail();
            }
        }
        else
        {
            // Example: a locked stage 61 shows the incoming announcement, while a locked stage 45
            // shows the uncomplete one.
            if (_stageIndex > 60)
            {
                StageController.Instance.ShowIncomingAnnounce();
            }
            else
            {
                StageController.Instance.ShowUncompleteAnnounce();
            }
        }
    }

    private void SetMap()
    {
        // Each map covers 20 stages: 1 to 20 is map 0, 21 to 40 is map 1, and so on up to 81 to
        // 100 as map 4. Anything above 100 is map 5, and 0 or below also gives map 0.
        if (_stageIndex <= 20)
        {
            _mapIndex = 0;
        }
        else if (_stageIndex <= 40 && _stageIndex > 20)
        {
            _mapIndex = 1;
        }
        else if (_stageIndex <= 60 && _stageIndex > 40)
        {
            _mapIndex = 2;
        }
        else if (_stageIndex <= 80 && _stageIndex > 60)
        {
            _mapIndex = 3;
        }
        else if (_stageIndex <= 100 && _stageIndex > 80)
        {
            _mapIndex = 4;
        }
        else
        {
            _mapIndex = 5;
        }
    }

    private void SetName()
    {
        // The label is expected to be the first child of this object's first child, the button.
        _stageName = transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>();

        _stageName.text = "Stage \n" + gameObject.name;
        _stageName.fontSize = 75;
        _stageName.alignment = TextAnchor.MiddleCenter;
        _stageName.lineSpacing = 1.3f;
    }

    private void ActiveButtonStage()
    {
        // The lock frame is the button's second child. Without it this method does nothing, not
        // even enabling the button.
        if (transform.GetChild(0).childCount > 1)
        {
            _lockFrame = transform.GetChild(0).GetChild(1).gameObject;
            _lockFrame.SetActive(false);

            _stageButton.enabled = true;
            _stageButton.interactable = true;
        }
    }

    private void DeactiveButtonStage()
    {
        if (transform.GetChild(0).childCount > 1)
        {
            _lockFrame = transform.GetChild(0).GetChild(1).gameObject;
            _lockFrame.SetActive(true);
        }
    }

    private void GetStarObject()
    {
        
    }
    
    private void SetCupForPassStage()
    {
        // A passed stage shows only the first star.
        _star1.SetActive(true);
    }

    private void Update()
    {
       
    }
    
    void OnBecameVisible()
    {
        // These Unity callbacks toggle the button child as the object enters and leaves a camera's
        // view.
        _stageButton.gameObject.SetActive(true);
        
    }
    void OnBecameInvisible()
    {
        _stageButton.gameObject.SetActive(false);
    }
}
