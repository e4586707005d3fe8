/*
 * Stores card data as parallel arrays indexed by card id, plus the ids of special and ending cards
 * and the mission table. In addOnPass, addOnCensor, removeOnPass and removeOnCensor, -1 means no
 * change to the pool.
 */
using UnityEngine;

public class UnitList : MonoBehaviour
{
    public string[] titles;
    public string[] subtitles;
    [System.Serializable]
    public class ArrayContainer
    {
        /// <summary>
        /// Holds one change per social class, added to People's class states when the card is
        /// passed or censored.
        /// </summary>
        public int[] passEffect = new int[People.CLASS_AMOUNT];
        public int[] censorEffect = new int[People.CLASS_AMOUNT];
    }
    public ArrayContainer[] effects;
    public bool[] incancellable;
    public int[] addOnPass;
    public int[] addOnCensor;
    public int[] removeOnPass;
    public int[] removeOnCensor;
    public Unit.UnitType[] type;
    [Header("Special Cases")]
    public int birthday = -1;
    public int catBirthday;
    public int tutorial2;
    [Header("SpecialCards")]
    public int startingCard;
    public int secondCard;
    public int thirdCard;
    public int gameOver;
    public int Q3;
    public int Q1;
    public int win;
    public int fired;
    [System.Serializable]
    public class Mission
    {
        public int Id;
        public bool[] isMission;
    }
    [Header("Missions")]
    public Mission[] missions;
    
}
