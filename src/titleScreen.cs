using UnityEngine;

public class titleScreen : MonoBehaviour
{
    public Sprite[] spr;

    public SpriteRenderer b;

    int idx = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            idx++;
            // The third press deactivates the title object, which stops its Update.
            if (idx == 3)
                gameObject.SetActive(false);
            b.sprite = spr[idx];
        }
    }
}
