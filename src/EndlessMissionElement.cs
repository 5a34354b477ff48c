/*
 * Drives one mission button in a mission list. On Start it reads its mission number from the
 * GameObject's name and finds its star images and label among its children, using the layout for
 * its MissionType. It then raises Status from saved PlayerPrefsManager data, showing stars for
 * completed missions and disabling the button for awarded ones. Presses open MissionController's
 * detail view, and for completed missions they also hand the mission type and index to
 * MissionController for claiming.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class EndlessMissionElement : MonoBehaviour
{
    /// <summary>
    /// Both are set in the Inspector. MissionType picks the child layout and the saved-data row,
    /// and Status is the starting state that saved data may raise.
    /// </summary>
    public MissionType    MissionType;
    public MissionStatus  Status;
    private       Image   _starEasy;
    private readonly Image[] _mediumStars = new Image[2];
    private readonly Image[] _hardStars   = new Image[3];
    private       int     _missionNumber;
    private       Text    _missionName;
    private       Button  _missionElementButton;
    private       GameObject _container;

    void Awake()
    {
        _missionElementButton = GetComponent<Button>();

        _missionElementButton.onClick.AddListener(ElementButtonPress);
    }

    // Start is called before the first frame update
    void Start()
    {
        // The GameObject must be named with a number, and a non-numeric name makes int.Parse
        // throw. For example, a name of 3 gives mission number 3, stored at index 2 in every
        // PlayerPrefsManager and MissionController call.
        _missionNumber = int.Parse(gameObject.name);

        SetupStarAndText();
        
        // Order matters: stars are hidden for NotCompleted, then a stored completion overrides
        // Status and shows them, then a stored award makes the button non-interactive.
        if (this.Status == MissionStatus.NotCompleted)
            DeactiveAllStar();

        CheckStatusComplete();

        if (this.CheckStatusAwarded() == true)
        {
            this.Status              = MissionStatus.Awarded;
            _missionElementButton.interactable = false;
        }
    }

    /// <summary>
    /// It is public, so other code can recheck after a completion is saved. It only raises Status
    /// to Completed and turns stars on, never the reverse.
    /// </summary>
    public void CheckStatusComplete()
    {
        if (this.CheckCompleteTypeMission())
        {
            this.Status = MissionStatus.Completed;
            
            ActiveAllStar();
        }
    }

    private bool CheckStatusAwarded()
    {
        return PlayerPrefsManager.Instance.GetAwardMission((int) this.MissionType, this._missionNumber - 1);
    }

    private bool CheckCompleteTypeMission()
    {
        return PlayerPrefsManager.Instance.GetTypeMissionComplete((int) this.MissionType, this._missionNumber - 1);
    }

    /// <summary>
    /// Awarded missions ignore presses. ShowDetail's last argument is false for NotCompleted and
    /// true for Completed, and only completed missions record their type and index for a claim.
    /// </summary>
    void ElementButtonPress()
    {
        if (Status == MissionStatus.Awarded)
        {
            return;
        }
        
        if (Status == MissionStatus.NotCompleted)
        {
            MissionController.Instance.ShowDetail((int)MissionType, _missionNumber - 1, false);
        }

        if (Status == MissionStatus.Completed)
        {
            MissionController.Instance.ShowDetail((int)MissionType, _missionNumber - 1, true);
            SendDataToClaim();
        }
    }

    void SendDataToClaim()
    {
        MissionController.Instance.MissionTypee  = (int) this.MissionType;
        MissionController.Instance.MissionNumber = this._missionNumber - 1;
    }

    void Claim()
    {
        
    }

    /// <summary>
    /// Relies on a fixed child order. The star images sit one level down inside the first one, two
    /// or three children (Easy, Medium, Hard), and the next child holds the Text label, which shows
    /// the one-based mission number.
    /// </summary>
    private void SetupStarAndText()
    {
        if (this.MissionType == MissionType.Easy)
        {
            this._starEasy       = transform.GetChild(0).transform.GetChild(0).GetComponent<Image>();
            this._missionName    = transform.GetChild(1).GetComponent<Text>();
        }
        else if (this.MissionType == MissionType.Medium)
        {
            this._mediumStars[0] = transform.GetChild(0).transform.GetChild(0).GetComponent<Image>();
            this._mediumStars[1] = transform.GetChild(1).transform.GetChild(0).GetComponent<Image>();
            
            this._missionName    = transform.GetChild(2).GetComponent<Text>();
        }
        else if (this.MissionType == MissionType.Hard)
        {
            this._hardStars[0] = transform.GetChild(0).transform.GetChild(0).GetComponent<Image>();
            this._hardStars[1] = transform.GetChild(1).transform.GetChild(0).GetComponent<Image>();
            this._hardStars[2] = transform.GetChild(2).transform.GetChild(0).GetComponent<Image>();
            
            this._missionName  = transform.GetChild(3).GetComponent<Text>();
        }
        
        this._missionName.text   = _missionNumber.ToString();
    }

    /// <summary>
    /// Toggles Image.enabled on the star fields that SetupStarAndText filled for this type, so it
    /// must run after that setup.
    /// </summary>
    private void DeactiveAllStar()
    {
        if (this.MissionType == MissionType.Easy)
        {
            this._starEasy.enabled = false;
        }
        else if (this.MissionType == MissionType.Medium)
        {
            foreach (var item in this._mediumStars)
            {
                item.enabled = false;
            }
        }
        else if (this.MissionType == MissionType.Hard)
        {
            foreach (var item in _hardStars)
            {
                item.enabled = false; 
            }
        }
    }

    /// <summary>
    /// Mirrors DeactiveAllStar and re-enables the same images.
    /// </summary>
    private void ActiveAllStar()
    {
        if (this.MissionType == MissionType.Easy)
        {
            this._starEasy.enabled = true;
        }
        else if (this.MissionType == MissionType.Medium)
        {
            foreach (var item in this._mediumStars)
            {
                item.enabled = true;
            }
        }
        else if (this.MissionType == MissionType.Hard)
        {
            foreach (var item in _hardStars)
            {
                item.enabled = true; 
            }
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
