/*
 * Pushes nearby rigidbodies away from the door with an impulse explosion. Player calls it when a
 * code entry fails. Other players who are currently hooked to a door are spared.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public bool IsBusy { get; set; }
    public DoorID CurrentDoorId;

    public float BlastRadius = 10.0F;
    public float BlastPower = 15.0F;
    public float BlastUpwardForce = 0.5F;

    public void EmitPowerShock(Player player)
    {
        var explosionPos = transform.position;
        var colliders = Physics.OverlapSphere(explosionPos, BlastRadius);
        foreach (var hit in colliders)
        {
            var rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
            {
                var hitColliderPlayer = rb.GetComponent<Player>();
                // The calling player is always pushed. Only other players whose HookedDoor is set
                // are skipped, so a failed entry does not knock a rival away from their own door.
                if (hitColliderPlayer != null && hitColliderPlayer != player && hitColliderPlayer.HookedDoor != null)
                {
                    Debug.LogFormat("Leave {0} alone!", hitColliderPlayer);
                    continue;
                }

                Debug.LogFormat("Explosion on {0}", rb.name);
                rb.AddExplosionForce(BlastPower, explosionPos, BlastRadius, BlastUpwardForce, ForceMode.Impulse);
            }
        }
    }
}
