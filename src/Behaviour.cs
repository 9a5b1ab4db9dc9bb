/*
 * Base for damageable pool objects: keeps hit points in _hp behind a virtual HP, and leaves all
 * three TakeDamage overloads empty for subclasses.
 */
using UnityEngine;

public class Behaviour : PoolObject
{

    public Renderer meshRenderer;
    public Rigidbody body;
    public Collider collider;
    public Color damageColor;

    protected int _hp;
    public virtual int HP
    {
        get { return _hp; }
        set { _hp = value; }
    }

    public virtual void TakeDamage(int amount, Vector3 hitPoint) { }
    public virtual void TakeDamage(int amount) { }
    public virtual void TakeDamage() { }
}
