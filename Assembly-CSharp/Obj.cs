using UnityEngine;
using CnControls;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// A pick-up item: taken into the first free of four inventory slots, carried in front of the
/// camera, and thrown with a force charged by holding Throw.
/// </summary>
public class Obj : MonoBehaviour
{
    public Transform player; // player transform 
    public Transform playerCam; // player kamera transform
    public string iconName; // bir obje işlenirse inventoryw eklenmesi için ismi belirleniyor
    [HideInInspector]
    public float throwForceSAVED; // Objeyi Throw tuşuna bastığın kadar bastikkmaca atan kuvkvvet
    bool hasPlayer; // eğer player objeye yakin ise true
    Sprite nowicons; // inventoryynforceden gelen iconlar
    [HideInInspector]
    public bool beingCarried; // eger player boleye bakıyorsa ve eğer 5f metreden fazlaysa vs true
    public int dmg;
    bool touched;
    GameObject placeHolder;
    public string movingObj;
    FpsRaycast playerRay; // raycast scriptin referans alınması gerk
    bool isTake;
    [HideInInspector]
    public bool throwded;
    Bed[] beds;
    bool bedHide;

    [HideInInspector]
    public float throwForce = 10;
    void Start()
    {
        bedHide = false;
        throwded = false;
        isTake = false;
        placeHolder = GameObject.Find("placeHolder");
        playerRay = FindObjectOfType<FpsRaycast>();
        player = GameObject.Find("Player").GetComponent<Transform>(); // player değişkenine player transformunu ata 
        playerCam = GameObject.Find("Main Camera").GetComponent<Transform>();//playercam değişkenine player kampyyyayayaaayraanın transformuna ata
        beds = FindObjectsOfType<Bed>();
    }
    void Update()
    {
        // While any bed is in hide state the whole update is skipped, so items cannot be picked
        // up, carried or thrown.
        foreach (Bed t in beds)
        {
            if (t.hide)
            {
                return;
            }
            if (t.hide)
            {
                bedHide = true;
            }
            else
            {
                bedHide = false;
            }
        }
        // eğer objeden player 3.5 mesafede ise distanceların.magnitudeları 3.5 olmalı

        float distance = Vector3.Distance(this.gameObject.transform.position, player.position);
        if (distance <= 3.5f)
        {
            hasPlayer = true;
        }
        else
        {
            hasPlayer = false;
        }
        // The item is taken only when the player's ray hits an object of the same name, so two
        // items with one name both react.
        if (hasPlayer && CnInputManager.GetButtonDown("Interact") && playerRay.hit.transform.name == this.name && !isTake && !playerRay.fullInventory)
        {

            if (bedHide)
            {
                return;
            }

            GetComponent<Rigidbody>().isKinematic = true; // objeyi kinematic yapıyorum
            transform.parent = playerCam; // objeyi player^ın cam objesinin içne ekliyorum
            beingCarried = true; // yani kameranın içinde oldua için obje kinematic ve playerın camyneın transformunun child'ı o yüzden kameyrayla beraber hareket ediyor
            transform.position = placeHolder.transform.position; // Obje player kameranın child'ı olunca onconun pozisyonuna denk geliyor pozisyonunu sabitleliyorum playercam.position diyemiyorum çünkü sapıtıyor
            playerRay.InventoryCount++; // inventoryCountu arttırıyorum

            for (int i = 0; i < playerRay.icons.Length; i++)// tüm iconları çek
            {
                if (playerRay.icons[i].name == iconName)// eğer icon ismi ile eşleşiyorsa
                {
                    nowicons = playerRay.icons[i]; //nowicons degiskeni = hangi iconsa onun isimine eşitle

                }
            }
            if (!isTake && !playerRay.croosSelected)
            {
                if (playerRay.item1 == null)
                {
                    playerRay.InventoryCount = 1;
                }
                else if (playerRay.item2 == null)
                {
                    playerRay.InventoryCount = 2;
                }
                else if (playerRay.item3 == null)
                {
                    playerRay.InventoryCount = 3;
                }
                else if (playerRay.item4 == null)
                {
                    playerRay.InventoryCount = 4;

                }

                if (playerRay.InventoryCount == 1)//eğer odun okıncount = 1 ise neredede 
                {
                    playerRay.Item1Btn.GetComponent<Image>().sprite = nowicons; // item1 in image'ına = nowicons(daha önceden arraylardan çektik) yaptık
                    playerRay.item1 = this.gameObject; // item1 this objesi oluyor önceden bu item1 objesi boştu fakat varit yaptığıma için ve switch ile bu değişkeni item1'e atayabiliyorum

                    // buraya bütün itemlerin falseye çekmek lanm

                    if (playerRay.item2 != null) playerRay.item2.SetActive(false);
                    if (playerRay.item3 != null) playerRay.item3.SetActive(false);
                    if (playerRay.item4 != null) playerRay.item4.SetActive(false);
                }
                if (playerRay.InventoryCount == 2)
                {
                    playerRay.Item2Btn.GetComponent<Image>().sprite = nowicons;
                    playerRay.item2 = this.gameObject;
                    if (playerRay.item1 != null) playerRay.item1.SetActive(false);
                    if (playerRay.item3 != null) playerRay.item3.SetActive(false);
                    if (playerRay.item4 != null) playerRay.item4.SetActive(false);

                }
                if (playerRay.InventoryCount == 3)
                {
                    playerRay.Item3Btn.GetComponent<Image>().sprite = nowicons;
                    playerRay.item3 = this.gameObject;
                    if (playerRay.item1 != null) playerRay.item1.SetActive(false);
                    if (playerRay.item2 != null) playerRay.item2.SetActive(false);
                    if (playerRay.item4 != null) playerRay.item4.SetActive(false);
                }
                if (playerRay.InventoryCount == 4)
                {
                    playerRay.Item4Btn.GetComponent<Image>().sprite = nowicons;
                    playerRay.item4 = this.gameObject;
                    if (playerRay.item1 != null) playerRay.item1.SetActive(false);
                    if (playerRay.item2 != null) playerRay.item2.SetActive(false);
                    if (playerRay.item3 != null) playerRay.item3.SetActive(false);
                }
                isTake = true;
            }
        }
        if (beingCarried) // eğer beingCarried true ise objeyi atmak suretiyle falan karşılaştırma
        {
            movingObj = transform.name; // movingObje objenin ismine eşitle landdaa

            if (touched)
            {
                GetComponent<Rigidbody>().isKinematic = false; // objeyi kinematic yapmayı göşündükklelrleesdfsdgg
                transform.parent = null; // kameranın childrenını sildik objenin lan
                beingCarried = false; // bunu false yapıyoruz lan objenissjgfgggg
                touched = false;
                // The slot to clear is taken from InventoryCount, which assumes the carried item
                // sits in the last filled slot.
                if (playerRay.InventoryCount == 1)
                {
                    playerRay.Item1Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
                    playerRay.item1 = null;
                }
                if (playerRay.InventoryCount == 2)
                {
                    playerRay.Item2Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
                    playerRay.item2 = null;

                }
                if (playerRay.InventoryCount == 3)
                {
                    playerRay.Item3Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
                    playerRay.item3 = null;
                }
                if (playerRay.InventoryCount == 4)
                {
                    playerRay.Item4Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
                    playerRay.item4 = null;
                }
                // Recounts as the number of filled slots before the first empty one.
                if (playerRay.item1 == null)
                {
                    playerRay.InventoryCount = 0;
                }
                else if (playerRay.item2 == null)
                {
                    playerRay.InventoryCount = 1;
                }
                else if (playerRay.item3 == null)
                {
                    playerRay.InventoryCount = 2;
                }
                else if (playerRay.item4 == null)
                {
                    playerRay.InventoryCount = 3;

                }
                isTake = false;
            }

            if (CnInputManager.GetButtonUp("Throw"))
            {
                GetComponent<Rigidbody>().isKinematic = false; // objeyi kinematic yapmayı göşündükklelrleesdfsdgg
                transform.parent = null; // kameranın childrenını sildik objenin lan
                beingCarried = false; // bunu false yapıyoruz lan objenissjgfgggg
                GetComponent<Rigidbody>().AddForce(playerCam.forward * throwForce);
                throwForceSAVED = throwForce;
                // Charge restarts from zero for the next throw; the value used is kept in
                // throwForceSAVED for the neighbour's collision check.
                throwForce = 0; // kafadan atıyoruz yapıyorum
                throwded = true;
                if (playerRay.InventoryCount == 1)
                {
                    playerRay.Item1Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
                    playerRay.item1 = null;
                }
                if (playerRay.InventoryCount == 2)
                {
                    playerRay.Item2Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
                    playerRay.item2 = null;
                    // The item in the slot below is shown again after 0.3 s so the player keeps
                    // holding something.
                    playerRay.OpenITEM(1, 0.3f);

                }
                if (playerRay.InventoryCount == 3)
                {
                    playerRay.Item3Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
                    playerRay.item3 = null;
                    playerRay.OpenITEM(2, 0.3f);
                }
                if (playerRay.InventoryCount == 4)
                {
                    playerRay.Item4Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
                    playerRay.item4 = null;
                    playerRay.OpenITEM(3, 0.3f);
                }
                if (playerRay.item1 == null)
                {
                    playerRay.InventoryCount = 0;
                }
                else if (playerRay.item2 == null)
                {
                    playerRay.InventoryCount = 1;
                }
                else if (playerRay.item3 == null)
                {
                    playerRay.InventoryCount = 2;
                }
                else if (playerRay.item4 == null)
                {
                    playerRay.InventoryCount = 3;

                }
                isTake = false;



            }
        }
        else
        {
            movingObj = string.Empty;

        }
        if (CnInputManager.GetButton("Throw") && throwForce < 1400 && beingCarried)
        {
            throwForce += Time.deltaTime * 500;
        }
    }
    // dolaba gittiğinde, başka secret item seçtiğinde iteme eşleşmemesi için
	public void OBJREMOVED()
	{
        
        GetComponent<Rigidbody>().isKinematic = false; // objeyi kinematic yapmayı göşündükklelrleesdfsdgg
        transform.parent = null; // kameranın childrenını sildik objenin lan
        beingCarried = false; // bunu false yapıyoruz lan objenissjgfgggg
        GetComponent<Rigidbody>().AddForce(playerCam.forward * throwForce);
        throwded = true;
        throwForceSAVED = throwForce;
        throwForce = 0; // kafadan atıyoruz yapıyorum
        if (playerRay.InventoryCount == 1)
        {
            playerRay.Item1Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
            playerRay.item1 = null;
        }
        if (playerRay.InventoryCount == 2)
        {
            playerRay.Item2Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
            playerRay.item2 = null;
            playerRay.OpenITEM(1, 0.3f);

        }
        if (playerRay.InventoryCount == 3)
        {
            playerRay.Item3Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
            playerRay.item3 = null;
            playerRay.OpenITEM(2, 0.3f);
        }
        if (playerRay.InventoryCount == 4)
        {
            playerRay.Item4Btn.GetComponent<Image>().sprite = playerRay.emptyIcon;
            playerRay.item4 = null;
            playerRay.OpenITEM(3, 0.3f);
        }
        if (playerRay.item1 == null)
        {
            playerRay.InventoryCount = 0;
        }
        else if (playerRay.item2 == null)
        {
            playerRay.InventoryCount = 1;
        }
        else if (playerRay.item3 == null)
        {
            playerRay.InventoryCount = 2;
        }
        else if (playerRay.item4 == null)
        {
            playerRay.InventoryCount = 3;

        }
        isTake = false;
    }
}
