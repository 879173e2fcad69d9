using UnityEngine;

public class GiftManager : MonoBehaviour
{
    public void PanelShow()
    {
    }
}
