/*
 * Tracks a standing value for each of six social classes and an overall support score, and updates
 * both whenever a card's effects are applied through AffectSociety. Crossing a class's support or
 * tension threshold adds that class's event cards to the spawner's pool, and falling back removes
 * them again. Tense classes count down a shared revolution timer, which ends the game when it
 * reaches zero.
 */
using UnityEngine;

public class People : MonoBehaviour
{
    [HideInInspector]
    public const int CLASS_AMOUNT = 6;
    public enum PeopleTypes {
        Student,
        Poor,
        Bourgeoisie,
        Military,
        Clergy,
        WorkingClass
    };
    UnitSpawner spawner;
    public int startingSupport;
    public int winSupport;
    int _support;
    public int support{
        get => _support;
        private set=> _support = value;
    }
    public int supportThreshold;
    public int supportReward;
    public int tensionThreshold;
    public int tensionTurns;
    public int tensionCost;
    public int Q3;
    public int Q1;
    [SerializeField]
    int turnsToRevolution;
    public int startingState = 50;
    public int[] peopleState = new int[CLASS_AMOUNT];
    public int missionMultiplier = 2;
    public bool[] isMission;
    bool[] hasSupport = new bool[CLASS_AMOUNT];
    bool[] inTension = new bool[CLASS_AMOUNT];
    [System.Serializable]
    public class EventContainer{
        public int[] onTension;
        public int[] onSupport;
    }
    public EventContainer[] events;

    public int getPeopleState(int type){
        return peopleState[type];
    }
    /// <summary>
    /// Acts only when the flag changes, so a class that stays supportive adds its onSupport cards
    /// once rather than on every call, and leaving support removes one copy of each.
    /// </summary>
    void setHasSupport(bool support, int i){
        if(hasSupport[i] == support){
            return;
        }
        hasSupport[i] = support;
        if(support){
            var onSupport = events[i].onSupport;
            if(onSupport.Length!=0){
                spawner.addUnits(onSupport);
            }
        }else{
            var onSupport = events[i].onSupport;
            if(onSupport.Length!=0){
                spawner.removeUnits(onSupport);
            }
        }
    }
    /// <summary>
    /// Same change-only rule as setHasSupport, applied to the onTension cards.
    /// </summary>
    void setInTension(bool tension, int i){
        if(inTension[i] == tension){
            return;
        }
        inTension[i] = tension;
        if(tension){
            var onTension = events[i].onTension;
            if(onTension.Length!=0){
                spawner.addUnits(onTension);
            }
        }else{
            var onTension = events[i].onTension;
            if(onTension.Length!=0){
                spawner.removeUnits(onTension);
            }
        }
    }
	// Use this for initialization
	void Awake () {
        spawner = GetComponent<UnitSpawner>();
        for(int i=0; i<peopleState.Length; i++){
            peopleState[i] = startingState;
        }
        turnsToRevolution = tensionTurns;
        support = startingSupport;
	}
    /// <summary>
    /// Thresholds are tested before clamping, so a class at 95 given +10 counts as 105 and earns
    /// the reward, then is stored as 100. Each tense class takes one turn off the timer, so two
    /// tense classes in one call cost two turns. effects and isMission need an entry for every
    /// class.
    /// </summary>
    public void AffectSociety(int[] effects){

        for(int i=0;i<peopleState.Length;i++){
            peopleState[i] += effects[i];
        }
        bool tension = false;
        for(int i=0; i<CLASS_AMOUNT;i++){
            if(peopleState[i] >= supportThreshold){
                support += isMission[i] ? supportReward*missionMultiplier : supportReward;
            }
            else if(peopleState[i]<tensionThreshold){
                support -= tensionCost;
                tension = true;
                turnsToRevolution -- ;
            }
            setHasSupport(peopleState[i] >= supportThreshold, i);
            setInTension(peopleState[i]<tensionThreshold, i);
            peopleState[i]= Mathf.Clamp(peopleState[i],0,100);
        }
        // A call with no tense class refills the revolution timer, so only consecutive tense turns
        // lead to revolution.
        if(!tension){
            turnsToRevolution = tensionTurns;
        }
        if(turnsToRevolution<=0){
            GameManager.GameOver();
        }
        // Support never exceeds winSupport, which is the value Unit compares against to trigger a
        // win.
        support = Mathf.Clamp(support,0,winSupport);
    }
}
