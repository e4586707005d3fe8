/*
 * Chooses and spawns the next card. A card id forced through forceNext is used once; otherwise an
 * id is drawn uniformly from availablePool, which other code grows and shrinks as cards and class
 * events fire. The id's UnitType picks a random prefab from the matching array, and the new card
 * is parented to spawnPoint with its Id set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitSpawner : MonoBehaviour
{
    public int[] startingUnits;
    /// <summary>
    /// Holds boxed ints and allows duplicates, so an id added twice is twice as likely to be drawn,
    /// and Remove takes out only its first copy.
    /// </summary>
    public ArrayList availablePool = new ArrayList();
    public GameObject[] newspaperPrefabs, albumPrefabs, bookPrefabs, letterPrefabs;
    public Transform spawnPoint;
    UnitList unitList;
    public Transform endPoint;
    public Transform leavePoint;
    /// <summary>
    /// A value of -1 means no card is forced.
    /// </summary>
    int nextIdForced = -1;
    void Awake(){
        for(int i = 0; i<startingUnits.Length;i++){
            availablePool.Add(startingUnits[i]);
        }
        unitList = GetComponent<UnitList>();
    }
    public void nextUnit()
    {
        int unitId;
        if(nextIdForced != -1){
            unitId = nextIdForced;
            // The forced id is cleared as it is used, so the card after it is drawn from the pool
            // again.
            nextIdForced = -1;
        }else{
            int index = Random.Range(0,availablePool.Count);
            unitId = (int)availablePool[index];
        }
        GameObject prefab;
        // unitList.type is indexed by card id, so it needs an entry for every id that can be drawn
        // or forced.
        switch(unitList.type[unitId]){
            case Unit.UnitType.Newspaper:
                prefab =newspaperPrefabs[Random.Range(0,newspaperPrefabs.Length)];
                break;
            case Unit.UnitType.Album:
                prefab = albumPrefabs[Random.Range(0,albumPrefabs.Length)];
                break;
            case Unit.UnitType.Book:
                prefab = bookPrefabs[Random.Range(0,bookPrefabs.Length)];
                break;
            case Unit.UnitType.Letter:
                prefab = letterPrefabs[Random.Range(0,letterPrefabs.Length)];
                break;
            default:
                prefab = newspaperPrefabs[0];
                break;
        }
        // Id is written straight after instantiation, before the card's Start reads it.
        var obj = Instantiate(prefab,spawnPoint);
        Unit unit = obj.GetComponent<Unit>();
        unit.Id = unitId;
    }


    
    public void forceNext(int i){
        // Once the game is over, its ending card stays forced over any later card.
        if(GameManager.gameOver && (nextIdForced == unitList.gameOver || nextIdForced == unitList.fired || nextIdForced == unitList.win)){
            return;
        }
        nextIdForced = i;
    }

    public void addUnits(int[] units){
        for(int i = 0; i< units.Length;i++){
            availablePool.Add(units[i]);
        }
    }
    public void addUnit(int unit){
        availablePool.Add(unit);
    }
    public void removeUnits(int[] units){
        for(int i = 0; i< units.Length;i++){
            availablePool.Remove(units[i]);
        }
    }
    public void removeUnit(int unit){
        availablePool.Remove(unit);
    }
}
