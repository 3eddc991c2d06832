/*
 * Drives the in-level star gauge. Start places the three threshold symbols on the vertical line
 * from EmptyMark to FullMark, each at its threshold's share of the level's completion time. Update
 * then lights one to three stars for the character's current time. The thresholds copy
 * RewardSystem's rule, with MediumTime half of HardTime, so the stars shown match the rank
 * LevelFinish would give at that moment.
 */
using UnityEngine;

public class RewardTierManager : MonoBehaviour
{
    public RewardSystem reward;
    public MainCharacter_Controller main;
    public LevelTimerController time;
    public float MaxTime;
    public float CurTime;
    public float HardTime;
    public float MediumTime;
    public float EasyTime;
    public GameObject FullMark;
    public GameObject EmptyMark;
    public GameObject EasySymbol;
    public GameObject MediumSymbol;
    public GameObject HardSymbol;
    public GameObject HardStar;
    public GameObject MediumStar;
    public GameObject EasyStar;
    public float HardPosy;
    public float MediumPosy;
    public float EasyPosy;
    public Vector3 HardPos;
    public Vector3 MediumPos;
    public Vector3 EasyPos;

    // Use this for initialization
    void Start()
    {
        reward = FindObjectOfType<RewardSystem>();
        main = FindObjectOfType<MainCharacter_Controller>();
        time = FindObjectOfType<LevelTimerController>();
        MaxTime = time.levelCompletionTime;
        HardTime = reward.HardTime;
        EasyTime = 0;
        MediumTime = (EasyTime+HardTime)/2;

        // Maps time linearly to height: with EmptyMark at y 0, FullMark at y 10, HardTime 20 and
        // MaxTime 40, the symbol sits at y 5. MaxTime must be nonzero.
        HardPosy = (FullMark.transform.position.y - EmptyMark.transform.position.y) * (HardTime / MaxTime)
        + EmptyMark.transform.position.y;

        MediumPosy = (FullMark.transform.position.y - EmptyMark.transform.position.y) * (MediumTime / MaxTime)
        + EmptyMark.transform.position.y;

        // EasyTime is 0, which maps straight to the bottom mark.
        EasyPosy = EmptyMark.transform.position.y;


        HardPos = new Vector3(EmptyMark.transform.position.x, HardPosy, 0);
        MediumPos = new Vector3(EmptyMark.transform.position.x, MediumPosy, 0);
        EasyPos = new Vector3(EmptyMark.transform.position.x, EasyPosy, 0);

        HardSymbol.transform.position = HardPos;
        MediumSymbol.transform.position = MediumPos;
        EasySymbol.transform.position = EasyPos;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateSymbol();
    }

    void UpdateSymbol()
    {
        CurTime = main.CurTime;
        // Branches run from the highest threshold down, so each time shows one star for every
        // threshold it exceeds.
        if(CurTime > HardTime)
        {
            HardStar.SetActive(true);
            MediumStar.SetActive(true);
            EasyStar.SetActive(true);
        }
        else if(CurTime > MediumTime)
        {
            HardStar.SetActive(false);
            MediumStar.SetActive(true);
            EasyStar.SetActive(true);
        }
        else if(CurTime > EasyTime)
        {
            HardStar.SetActive(false);
            MediumStar.SetActive(false);
            EasyStar.SetActive(true);
        }
        else
        {
            // A CurTime at or below 0 shows no stars at all.
            HardStar.SetActive(false);
            MediumStar.SetActive(false);
            EasyStar.SetActive(false);
        }
    }
    
}
