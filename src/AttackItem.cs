/*
 * OnAction starts a coroutine that puts the player into the action animation state and keeps
 * isAttacking true for attackSpeed seconds; only in that window do Enemy-tagged trigger contacts
 * take attackDamage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackItem : ActionItem
{
    public float attackSpeed = 1;
    public int attackDamage = 1;
    protected bool isAttacking;

    protected virtual IEnumerator Attack()
    {
        PlayerBehaviour.instance.character_state = CHARACTER_STATE.ANIM_ACTION;

        isAttacking = true;
        yield return new WaitForSeconds(attackSpeed);
        isAttacking = false;
    }

    public override void OnAction()
    {
        StartCoroutine(Attack());
    }

    protected virtual void OnTriggerEnter(Collider coll)
    {
        // Only entering contacts count, so an enemy already inside the trigger when the window
        // opens is not hit.
        if (isAttacking && coll.gameObject.tag == "Enemy")
            coll.gameObject.GetComponent<Behaviour>().TakeDamage(attackDamage);
    }
}
