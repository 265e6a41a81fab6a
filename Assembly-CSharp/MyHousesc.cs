/*
 * Tracks two quests at a house through a sprite. Coming within 3 units ticks the first. The second
 * ticks once three objects carrying Obj have entered the trigger, and the house is then destroyed
 * 3 seconds later.
 */
using UnityEngine;

public class MyHousesc : MonoBehaviour
{
    public AudioSource houseSource;

    public AudioClip tickSound;

    public SpriteRenderer questSprite;

    public Sprite noTick, OneTick, TwoTick;

    private FpsRaycast pRay;

    public float Distance;

    /// <summary>
    /// pointUP allows one count per approach: a counted entry clears it, and it is set again only
    /// once the player is 5 or more units away.
    /// </summary>
    private bool quest1Bool, quest2Bool, pointUP;

    int count;

    void Start()
    {
        quest1Bool = true;
        quest2Bool = true;
        questSprite.sprite = noTick;
        count = 0;
        pointUP = true;

        pRay = FindObjectOfType<FpsRaycast>();
        
    }

    
    void Update()
    {
        Distance = Vector3.Distance(pRay.transform.position, transform.position);

       if (Distance >= 5){
           pointUP = true;
       }

        if (Distance <= 3 && quest1Bool == true)
        {
            questSprite.sprite = OneTick;
            houseSource.PlayOneShot(tickSound, 1f);
            quest1Bool = false;
        }
        
    }

    private void OnTriggerEnter(Collider col)
    {

        

        // Distance comes from the latest Update, so entries count only while the player stands
        // within 4 units.
        if (Distance <= 4 && pointUP)
        {


            Obj Chest = col.GetComponent<Obj>();

            if (Chest != null)
            {
                pointUP = false;
                count++;
              
            }



            
            
            if (count >= 3 && quest2Bool == true)
            {
                questSprite.sprite = TwoTick;
                houseSource.PlayOneShot(tickSound, 1f);
                quest2Bool = false;
                Destroy(this.gameObject, 3);
            }

        }






    }
}
