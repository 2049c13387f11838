/*
 * Knocked-out enemy state. It only stores its EnemyNeo on Init and adds no entry, execute or exit
 * behaviour.
 */
using UnityEngine;

public class EnemyKnockedOut : StateNeo
{
    public EnemyNeo controller;

    public override void Init(string name, int id)
    {
        base.Init(name, id);
        controller = GetComponent<EnemyNeo>();
    }
}
