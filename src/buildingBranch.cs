/*
 * Renames this object from group at start; group 3 gives "apt_player side 3".
 */
using UnityEngine;

public class buildingBranch : MonoBehaviour
{
    public int group;
    private void Start()
    {
        gameObject.name = string.Format("apt_player side {0}", group);
    }
}
