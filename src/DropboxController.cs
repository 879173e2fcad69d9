/*
 * Holds the id of the dropped box this object shows, set by DropItems.
 */
using UnityEngine;

public class DropboxController : MonoBehaviour
{
    public int id;
}
