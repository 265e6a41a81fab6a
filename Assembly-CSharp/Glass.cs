/*
 * When anything not tagged Player hits this glass, it spawns a broken-glass copy with the same
 * scale and rotation, plays the breaking sound and hides itself; the copy is destroyed after 10
 * seconds and this object after 11.
 */
using UnityEngine;

public class Glass : MonoBehaviour
{

    public GameObject brokeableGlass;


    private void OnCollisionEnter(Collision col)
    {
        

            if(col.gameObject.tag != "Player") {
            
            // The broken copy is placed 0.1 units along negative x from this glass.
            Vector3 Spawn = new Vector3(transform.position.x -0.1f, transform.position.y, transform.position.z);

            brokeableGlass.transform.localScale = transform.localScale;
            GameObject broke = Instantiate(brokeableGlass, Spawn, transform.rotation);
            AudioManager.Instance.PlaySound(AudioManager.Instance.breakingGlassSound);
            gameObject.SetActive(false);
                
            Destroy(broke, 10);
            Destroy(gameObject, 11);
        }
    }
        
}
