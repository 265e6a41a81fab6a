using UnityEngine;

public class WaterLevelInfo : MonoBehaviour
{
    private ValveController valveController;
    public GameObject errorMessage, accesMessage;
    // Start is called before the first frame update
    void Start()
    {
        valveController = FindObjectOfType<ValveController>();

    }

    // Update is called once per frame
    void Update()
    {
        // Exactly one of the two messages is shown each frame, following valveAccess.
        if (valveController.valveAccess)
        {
            accesMessage.SetActive(true);
            errorMessage.SetActive(false);
        }
        else
        {
            accesMessage.SetActive(false);
            errorMessage.SetActive(true);

        }

    }
}
