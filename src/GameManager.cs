/*
 * Runs game-wide flow. Its static methods end the game by setting the shared gameOver flag and
 * forcing an ending card on the spawner. Every few turns it forces a random mission card. The
 * static references are filled in Awake, so an instance must have woken before any static method
 * is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    static UnitSpawner spawner;
    static UnitList unitList;
    static People people;
    static bool _gameOver;
    public static bool gameOver{
        get => _gameOver;
        private set=> _gameOver=value;
    }
    /// <summary>
    /// Counts cards left until the next mission card; it starts at 3 and MakeDecision rerolls it.
    /// </summary>
    private int turnsToDecision = 3;
    public int minDecisionTurns;
    public int maxDecisionTurns;
    void Awake(){
        spawner = GetComponent<UnitSpawner>();
        unitList = GetComponent<UnitList>();
        people = GetComponent<People>();
        gameOver = false;
    }

    public static bool movingStamp;
    public static void GameOver(){
        gameOver = true;
        Debug.Log("U ded");
        // The forced card becomes the next spawned unit, and forceNext keeps it over later cards.
        spawner.forceNext(unitList.gameOver);
    }
    public static void GetFired(){
        gameOver = true;
        Debug.Log("U fired");
        spawner.forceNext(unitList.fired);
    }
    public static void Win(){
        gameOver = true;
        spawner.forceNext(unitList.win);
    }
    public void AdvanceDecision(){
        turnsToDecision--;
        if(turnsToDecision <= 0){
            MakeDecision();
        }
    }
    
    /// <summary>
    /// Picks a random mission, hands its per-class flags to People for reward doubling, forces its
    /// card next and rerolls the countdown; Random.Range with ints excludes the maximum, so min 2
    /// and max 5 give 2, 3 or 4.
    /// </summary>
    public void MakeDecision(){
        int i = Random.Range(0,unitList.missions.GetLength(0));
        int unit = unitList.missions[i].Id;
        people.isMission = unitList.missions[i].isMission;
        spawner.forceNext(unit);
        turnsToDecision = Random.Range(minDecisionTurns,maxDecisionTurns);
    }

    public void tutorial(){
        spawner.forceNext(unitList.secondCard);
    }

    public void Credits(){
        SceneManager.LoadScene(2);
    }
}
