/*
 * Drives one card on the desk. The card slides to the spawner's end point, then waits to be
 * stamped (Pass) or binned (Censor). Either choice applies the card's effects from UnitList to
 * People, edits the spawner's pool, checks the special and milestone cards that may force the next
 * card, and spawns the next card. Once the game is over, either action loads scene 2 instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Unit : MonoBehaviour
{
    public Text titleComponent, subtitleComponent;
    UnitList unitList;
    UnitSpawner spawner;
    People people;
    GameManager gm;
    MouseOverUnit mouseOver;
    AudioSource As;
    public AudioClip paperFlowingIn, crumple;
    BackgroundController bC;
    GameObject background;

    Transform tr;
    public int Id;
    public enum UnitType{
        Newspaper,
        Album,
        Book,
        Letter
    }
    public UnitType type;
    bool passed;
    public bool entering;
    public bool leaving;
    public float speed = 40;
    /// <summary>
    /// Static, so every card shares these flags and each milestone card is forced at most once in
    /// the whole run.
    /// </summary>
    static bool Q3Done = false;
    static bool Q1Done = false;


    // Use this for initialization
    void Start()
    {
        // UnitSpawner sets Id right after Instantiate and before Start runs, so the title and
        // subtitle lookups see the right card.
        GameObject go = GameObject.FindGameObjectWithTag("GameController");
        unitList = go.GetComponent<UnitList>();
        spawner = go.GetComponent<UnitSpawner>();
        people = go.GetComponent<People>();
        gm = go.GetComponent<GameManager>();
        tr = GetComponent<Transform>();
        mouseOver = GetComponent<MouseOverUnit>();
        As = GetComponent<AudioSource>();
        bC = GetComponentInChildren<BackgroundController>();
        background = GetComponentInChildren<Transform>().gameObject;
        titleComponent.text = unitList.titles[Id].ToUpper();
        subtitleComponent.text = unitList.subtitles[Id];
        entering = true;
        leaving = false;
        As.clip = paperFlowingIn;
        As.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if(entering){
            tr.position = Vector3.MoveTowards(tr.position,spawner.endPoint.position,speed * Time.deltaTime);
            // Arriving stores this pose in MouseOverUnit as the one to return to after hovering.
            if(tr.position == spawner.endPoint.position){
                entering = false;
                mouseOver.UpdateTransform(tr);
            }
        }
        if(leaving){
            tr.position = Vector3.MoveTowards(tr.position,spawner.leavePoint.position,speed * Time.deltaTime);
            // MoveTowards lands exactly on its target, so this equality check is met and the card
            // is destroyed.
            if(tr.position == spawner.leavePoint.position){
                Destroy(gameObject);
            }
        }
    }
    public void Pass(){
        if(GameManager.gameOver){
            SceneManager.LoadScene(2);
        }else{
            passed = true;
            leaving = true;
            // The stamp looks for the "Unit" tag, so the leaving card gives it up to the next one.
            gameObject.tag = "Untagged";
            // A -1 in these lists means the card adds or removes nothing.
            if(unitList.addOnPass[Id]!=-1){
                spawner.addUnit(unitList.addOnPass[Id]);
            }
            if(unitList.removeOnPass[Id]!=-1){
                spawner.removeUnit(unitList.removeOnPass[Id]);
            }
            
            people.AffectSociety(unitList.effects[Id].passEffect);
            GoAway();
            bC.ChangeSprites();
            
        }      
    }
    public void Censor(){
        if(GameManager.gameOver){
            SceneManager.LoadScene(2);
        }else{
            passed = false;

            // An incancellable card ignores censoring: it stays on the desk, with no effect
            // applied and no next card spawned.
            if(unitList.incancellable[Id]){
                return;
            }
            
            if(unitList.addOnCensor[Id]!=-1){
                spawner.addUnit(unitList.addOnCensor[Id]);
            }
            if(unitList.removeOnCensor[Id]!=-1){
                spawner.removeUnit(unitList.removeOnCensor[Id]);
            }
            people.AffectSociety(unitList.effects[Id].censorEffect);
            // Played on an object of its own, as hiding this one would stop its AudioSource.
            AudioSource.PlayClipAtPoint(crumple,Camera.main.transform.position);
            GoAway();
            
            // Hiding the object removes it from view at once.
            Destroy(gameObject,1.5f);
            background.SetActive(false);            
        }
    }
    /// <summary>
    /// All checks that force a card, and then the mission countdown, run before nextUnit consumes
    /// the forced id, so a mission drawn here replaces a milestone card forced just before.
    /// </summary>
    void GoAway(){
        CheckForSpecialCase();
        CheckForSpecialCardTime();
        gm.AdvanceDecision();
        spawner.nextUnit();
        
    }
    IEnumerator NextUnit(){
        yield return new WaitForSeconds(0.5f);
        spawner.nextUnit();
    }
    void CheckForSpecialCase(){
        // Censoring either birthday card gets the player fired; passing tutorial2 fires them, and
        // censoring it forces the third card.
        if(Id == unitList.birthday || Id == unitList.catBirthday){
            if(!passed){
                spawner.forceNext(unitList.fired);
                GameManager.GetFired();
            }
        }else if(Id == unitList.tutorial2){
            if(passed){
                GameManager.GetFired();
            }else{
                if(!passed)
                    spawner.forceNext(unitList.thirdCard);
            }
        }
        // Overrides any forced card set above, because the later forceNext wins, save an ending card.
        if(Id == unitList.startingCard){
            spawner.forceNext(unitList.secondCard);
            
        }else if(Id == unitList.thirdCard){
            gm.MakeDecision();
        }
    }
    void CheckForSpecialCardTime(){
        // A win takes priority. Otherwise the Q3 card comes the first time support goes over Q3,
        // for example support 71 with Q3 at 70, and the Q1 card comes the first time support falls
        // below Q1.
        if(people.support>=people.winSupport){
            GameManager.Win();
        }
        else if(!Q3Done && people.support>people.Q3){
            spawner.forceNext(unitList.Q3);
            Q3Done=true;
        }
        else if(!Q1Done && people.support<people.Q1){
            spawner.forceNext(unitList.Q1);
            Q1Done = true;
        }
    }
    




}
