/*
 * Builds the weapon shop carousel. On enable it makes one box per prefab under this transform,
 * puts a copy of the prefab with its interactive components turned off into each box, and
 * registers the boxes as the parent SliderMenu's slides. Every frame Refresh reads the active
 * slide's weapon to show its title and cost, and chooses between the Take label and the price.
 * Btn_TakeTheWeapon either buys the weapon with gold kept in PlayerPrefs or calls TakeTheWeapon,
 * which destroys the other slides, re-enables the chosen copy and animates it forward. prefabs
 * must be set before enable, because OnEnable sizes both arrays from it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ContentInitializer : MonoBehaviour
{
    public GameObject ContentRaycast;
    public GameObject[] prefabs;
    public GameObject boxprefab;
    public GameObject[] boxes;
    public GameObject[] weapons;

    [Space]
    public Text title;
    public GameObject Price;
    public GameObject TakeTxt;
    public Text TxtGold;
    public GameObject TopPanel;
    public GameObject BottomPanel;
    [Space]
    public AWeaponController weapon;


    [Space]
    public float grownStep = 0.1f;
    public float grownTime = 0.1f;
    public float grownScale = 1.5f;



    public void Awake()
    {

        // Runs once and scales the slide size from a 1280x800 layout to the current screen. On a
        // 1920-wide screen, a slide 400 wide becomes 400 / (1280 / 1920) = 600.
        transform.parent.GetComponent<SliderMenu>().SlideSize = new Vector2(transform.parent.GetComponent<SliderMenu>().SlideSize.x / (1280f/Screen.width), transform.parent.GetComponent<SliderMenu>().SlideSize.y / (800f / Screen.height));
    }

    void OnEnable()
    {
        Camera.main.GetComponent<A_Shop>().Refresh();
        boxes = new GameObject[prefabs.Length];
        weapons = new GameObject[prefabs.Length];
        Initizlization();
        TopPanel.SetActive(true);
        TopPanel.GetComponent<Animation>().Play("Appear");
        transform.parent.GetComponent<SliderMenu>().enabled = true;
        transform.parent.GetComponent<ScrollRect>().enabled = true;
    }

    void Update()
    {
        Refresh();

    }

    public void Refresh()
    {
        // Depends on slide order matching prefab order, which Initizlization sets up when it fills
        // Slides.
        weapon = prefabs[transform.parent.GetComponent<SliderMenu>().ActiveSlideIndex].GetComponent<AWeaponController>();
        title.text = weapon.title;
        TxtGold.text = weapon.unlockCost.ToString();

        // A weapon counts as owned if it costs 0 or its "Bought" flag is 1. Owned weapons show the
        // Take label instead of the price.
        if (weapon.unlockCost == 0 || PlayerPrefs.GetInt(weapon.title + "Bought", 0) == 1)
        {
            TakeTxt.SetActive(true);  Price.SetActive(false);

        }
        else
        {
            TakeTxt.SetActive(false); Price.SetActive(true); 
        }
           
    }

    public void Btn_TakeTheWeapon()
    {

        int CurrentFundGold = PlayerPrefs.GetInt("A_Shop_goldCount", 0);

        if (weapon.unlockCost == 0 || PlayerPrefs.GetInt(weapon.title + "Bought", 0) == 1)
        {
            TakeTheWeapon();

        }
        else if (TxtGold.text != "0")
        {
            // Compares the cost text that Refresh wrote against stored gold. With cost 150 and
            // gold 200, gold drops by 150 and the flag is set, so the next tap takes the first
            // branch and picks the weapon.
            if (int.Parse(TxtGold.text) <= CurrentFundGold)
            {
                Camera.main.GetComponent<A_Shop>().AddGold(-weapon.unlockCost);
                PlayerPrefs.SetInt(weapon.title + "Bought", 1);
                Camera.main.GetComponent<A_Shop>().Refresh();
            }
            else
            {
                if (PlayerPrefs.GetInt(weapon.title + "Bought") != 1)
                    Camera.main.GetComponent<A_Shop>().ShowNotEnoughtMessage();
            }
        }
    }

    public void TakeTheWeapon()
    {
        
        // The box at the active index is kept. Every other slide is destroyed below.
        GameObject curWeapon = transform.parent.GetComponent<SliderMenu>().Slides[transform.parent.GetComponent<SliderMenu>().ActiveSlideIndex].gameObject;
        transform.parent.GetComponent<SliderMenu>().enabled = false;
        transform.parent.GetComponent<ScrollRect>().enabled = false;

        foreach (GameObject box in transform.parent.GetComponent<SliderMenu>().Slides)
        {
            if (box.GetInstanceID() != curWeapon.GetInstanceID())
            {

                Destroy(box);

            }
        }


        // Treats the box's child at index 1 as the weapon copy and turns back on the components
        // that Initizlization disabled.
        GameObject img = curWeapon.transform.GetChild(1).gameObject;
        if(img.GetComponent<EventTrigger>())
            img.GetComponent<EventTrigger>().enabled = true;

        if(img.GetComponent<Button>())
            img.GetComponent<Button>().enabled = true;
        
        if(img.GetComponent<A_Rifle>())
        {
            img.GetComponent<A_Rifle>().enabled = true;
            if (img.transform.Find("Image"))
            {
                if (img.transform.Find("Image").Find("mussle"))
                {
                    // Moves the muzzle children back to their local origin. Both child spellings
                    // are looked up.
                    int muzzleChildCount = img.transform.Find("Image").Find("mussle").childCount;

                    for (int i = 0; i < muzzleChildCount; i++)
                    {
                        img.transform.Find("Image").Find("mussle").GetChild(i).transform.localPosition = Vector3.zero;
                    }
                }
                else if(img.transform.Find("Image").Find("muzzle"))
                {
                    int muzzleChildCount = img.transform.Find("Image").Find("muzzle").childCount;

                    for (int i = 0; i < muzzleChildCount; i++)
                    {
                        img.transform.Find("Image").Find("muzzle").GetChild(i).transform.localPosition = Vector3.zero;
                    }
                }


            } 
        }
        if(img.GetComponent<Grenade>())
            img.GetComponent<Grenade>().enabled =  true;
        if(img.GetComponent<AWeaponController>())
            img.GetComponent<AWeaponController>().enabled = true;
     
        Destroy(curWeapon.transform.Find("img").gameObject);
        Camera.main.GetComponent<A_Animation>().AnimateToTarget(img.transform.parent.gameObject, 3, 3, 0.5f);
       

        BottomPanel.GetComponent<Animation>().Play("Disappear");


        GameObject raycast = GameObject.Instantiate(ContentRaycast, img.transform);
        raycast.transform.localScale = new Vector3(3, 3, 3);

        // As the first sibling, the raycast copy is drawn behind the weapon image's other UI
        // children.
        raycast.transform.SetSiblingIndex(0);
    }

    public void Initizlization()
    {
        // Disables button scrolling on the parent slider, then clears the previous boxes. Destroy
        // takes effect at the end of the frame, so the childCount loop sees a stable list.
        BottomPanel.GetComponent<Animation>().Play("Appear");
        transform.parent.GetComponent<SliderMenu>().ScrollWithButtons = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        // Boxes are placed 400 apart on local x starting at 600: 600, 1000, 1400, and so on.
        int pos = 600;
        for (int i = 0; i < prefabs.Length; i++)
        {
            boxes[i] = Instantiate(boxprefab, transform);
            boxes[i].GetComponent<RectTransform>().localPosition = new Vector3(pos, boxes[i].GetComponent<RectTransform>().localPosition.y);
            boxes[i].name = "Box" + i;

            // The components are disabled on the prefab objects themselves before copying, so each
            // copy starts with them off.
            if (prefabs[i].GetComponent<EventTrigger>())
                prefabs[i].GetComponent<EventTrigger>().enabled = false;

            if (prefabs[i].GetComponent<Button>())
                prefabs[i].GetComponent<Button>().enabled = false;
            if (prefabs[i].GetComponent<A_Rifle>())
                prefabs[i].GetComponent<A_Rifle>().enabled = false;
            if (prefabs[i].GetComponent<AWeaponController>())
                prefabs[i].GetComponent<AWeaponController>().enabled = false;

            if (prefabs[i].GetComponent<Grenade>())
                prefabs[i].GetComponent<Grenade>().enabled = false;


            weapons[i] = Instantiate( prefabs[i], boxes[i].transform);
            weapons[i].GetComponent<RectTransform>().localPosition = Vector3.zero;
            weapons[i].GetComponent<RectTransform>().localScale = Vector3.one;
            weapons[i].GetComponent<RectTransform>().offsetMax = Vector2.zero;
            weapons[i].GetComponent<RectTransform>().offsetMin = Vector2.zero;
            weapons[i].SetActive(true);

            if (weapons[i].transform.Find("Image"))
            {
                weapons[i].transform.Find("Image").transform.localPosition = Vector3.zero;
            }

            pos += 400;
        }

        // The slide list is rebuilt in prefab order, keeping ActiveSlideIndex usable as an index
        // into prefabs.
        transform.parent.GetComponent<SliderMenu>().Slides.Clear();

        foreach (GameObject box in boxes)
        {
            transform.parent.GetComponent<SliderMenu>().Slides.Add(box);
        }

    }
}
