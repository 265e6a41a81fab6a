/*
 * Loads the DesertEmpty scene whenever a collider tagged Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GodesertScript : MonoBehaviour
{

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            SceneManager.LoadScene("DesertEmpty");
        }
    }
}
