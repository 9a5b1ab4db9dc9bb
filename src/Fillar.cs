/*
 * Building part that, once built, enables the Collider on each direct child of
 * collidersToActiveOnBuild; each child must carry one.
 */
using UnityEngine;

public class Fillar : Buildable
{
    public Transform collidersToActiveOnBuild;

    public override void OnBuild()
    {
        for (int i = 0; i < collidersToActiveOnBuild.childCount; i++)
        {
            collidersToActiveOnBuild.GetChild(i).GetComponent<Collider>().enabled = true;
        }
    }
}
