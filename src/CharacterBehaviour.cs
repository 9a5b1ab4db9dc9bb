/*
 * Extends Behaviour for animated characters: a state property drives Animator flags and Rigidbody
 * constraints, and arm, head and currentItem mark where a held item attaches.
 */
using UnityEngine;

public class CharacterBehaviour : Behaviour
{
    protected Animator animController;

    public Transform arm;
    public Transform head;
	public Item currentItem;
    protected CHARACTER_STATE _character_state;
	public virtual CHARACTER_STATE character_state
    {
        get { return _character_state; }
        // UnFreeze runs first, so each change starts from free movement; only IDLE then locks x/z
        // position, and DEAD sets no Animator flag.
        set {
            this._character_state = value;
            UnFreeze();
            if (value == CHARACTER_STATE.IDLE)
            {
                Freeze();
                this.animController.SetBool("Move", false);
				
            }
			else if (value == CHARACTER_STATE.RUN)
				this.animController.SetBool("Move", true);
			else if (value == CHARACTER_STATE.ANIM_ACTION)
				this.animController.SetBool("Attack", true);
        }
    }

    public virtual void Awake()
    {
        // Reads through the virtual HP getter, so a subclass override decides the starting _hp.
        _hp = HP;
    }

    /// <summary>
    /// Locking x and z position stops an idle character from sliding while still letting it fall in
    /// y.
    /// </summary>
    public void Freeze()
    {
        body.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
    }


    public void UnFreeze()
    {
        body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        body.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
    }
}

public enum CHARACTER_STATE
{
    IDLE,
    RUN,
    ANIM_ACTION,
    DEAD
};
