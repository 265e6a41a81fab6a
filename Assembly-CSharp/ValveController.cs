/*
 * Each frame reads the three valve flags, sets valveAccess only when all are open, and picks a
 * water-level sprite from how many are open.
 */
using UnityEngine;

public class ValveController : MonoBehaviour
{
    public valve valve1, valve2, valve3;

    public bool valveAccess;

    public SpriteRenderer waterLevelSprite;
    // waterlevel
    public Sprite waterLevel0, waterLevel1, waterLevel2, waterLevel3;

    // Start is called before the first frame update
    void Start()
    {
        waterLevelSprite.sprite = waterLevel0;
    }

    // Update is called once per frame
    void Update()
    {
        // valveAccess is recomputed every frame, and the door button and the level display read
        // it.
        if (valve1.valveBool1 && valve2.valveBool2 && valve3.valveBool3)
        {
            valveAccess = true;
            waterLevelSprite.sprite = waterLevel3;
        }
        else
        {
            valveAccess = false;
        }

        // One open valve selects waterLevel1 and two select waterLevel2; with none open no branch
        // runs and the previous sprite, waterLevel0 from Start, stays, and with all three open
        // both chains miss, leaving waterLevel3. For example, valve1 and valve3 open match the
        // middle branch of the second chain, giving waterLevel2.
        if (valve1.valveBool1 && !valve2.valveBool2 && !valve3.valveBool3)
        {
            waterLevelSprite.sprite = waterLevel1;
        }
        else if (!valve1.valveBool1 && valve2.valveBool2 && !valve3.valveBool3)
        {
            waterLevelSprite.sprite = waterLevel1;
        }
        else if (!valve1.valveBool1 && !valve2.valveBool2 && valve3.valveBool3)
        {
            waterLevelSprite.sprite = waterLevel1;
        }
        // 2 sprite
        if (valve1.valveBool1 && valve2.valveBool2 && !valve3.valveBool3)
        {
            waterLevelSprite.sprite = waterLevel2;
        }
        else if (valve1.valveBool1 && !valve2.valveBool2 && valve3.valveBool3)
        {
            waterLevelSprite.sprite = waterLevel2;
        }
        else if (!valve1.valveBool1 && valve2.valveBool2 && valve3.valveBool3)
        {
            waterLevelSprite.sprite = waterLevel2;
        }
    }
}
