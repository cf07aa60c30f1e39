/*
 * Counts objects tagged ObjectTag that collide with this object. Each one is destroyed on contact,
 * with an optional explosion at its spot, and the shared UserInterface switches to Win once the
 * count reaches the total found at Start.
 */
using UnityEngine;


public class Collectioner : MonoBehaviour
{
    public GameObject Explosion;
    public string ObjectTag;
    public bool ShowInfo;

    public int TotalCount;
    public int CurrentCount;

    private void Start()
    {
        // Only tagged objects that exist at Start are counted, so with none the total is 0 and the
        // first Update already declares a win.
        TotalCount = GameObject.FindGameObjectsWithTag(ObjectTag).Length;
    }

    private void Update()
    {
        if (ShowInfo)
        {
            UserInterface.Instance.LeftUpText = CurrentCount + "/" + TotalCount;
        }

        if (CurrentCount >= TotalCount)
        {
            if (UserInterface.Instance.Mode != InterfaceMode.Win) UserInterface.Instance.Mode = InterfaceMode.Win;
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == ObjectTag)
        {
            if (Explosion != null) Instantiate(Explosion, other.transform.position, other.transform.rotation);
            CurrentCount++;
            Destroy(other.gameObject);
        }
    }
}
