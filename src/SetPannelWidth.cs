/*
 * Half a second after Start, widens this panel to the first child's width times the child count,
 * keeping its pivot point in place.
 */
using UnityEngine;

public class SetPannelWidth : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Invoke("PannelWidth", .5f);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void PannelWidth()
    {
        float width = transform.GetChild(0).GetComponent<RectTransform>().rect.width * transform.childCount;
        SetSize(transform.GetComponent<RectTransform>(), new Vector2(width, transform.GetComponent<RectTransform>().rect.size.y));
    }
    public void SetSize(RectTransform trans, Vector2 newSize)
    {
        Vector2 oldSize = trans.rect.size;
        Vector2 deltaSize = newSize - oldSize;
        // The size change is split by the pivot: with pivot x 0.5 and 100 more width, offsetMin.x
        // moves 50 left and offsetMax.x moves 50 right.
        trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
        trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
    }
}
