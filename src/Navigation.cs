/*
 * At Start, finds the Navigation button through ButMgr and the navigation object through
 * OtherModelsMgr. Each click flips the button's state and shows the object only while the state is
 * on.
 */
using UnityEngine;
using UnityEngine.UI;

public class Navigation : MonoBehaviour
{
    GameObject navigationBut;
    GameObject navigationObj;
    private void Start()
    {
        navigationBut = Singleton<ButMgr>.Self.GetButByIndex(ButMgr.ButIndex.Navigation);
        navigationBut.GetComponent<Button>().onClick.AddListener(NavigationBut);
        navigationObj = Singleton<OtherModelsMgr>.Self.GetNavigation();
    }

    void NavigationBut()
    {
        // Flipping the flag through IsClickBut first runs NewButState's handling for the button's
        // kind, such as the sprite change; the visibility is then set from the new value.
        navigationBut.GetComponent<ButStateEvent>().IsClickBut = !navigationBut.GetComponent<ButStateEvent>().IsClickBut;
        bool isActive = navigationBut.GetComponent<ButStateEvent>().IsClickBut;
        navigationObj.SetActive(isActive);
    }
}
