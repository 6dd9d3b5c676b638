using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One panel per player: an instruction line, four pickup slots and the code to enter.
/// </summary>
public class HUDUI : MonoBehaviour
{
    [Serializable]
    public class Panel
    {
        public Text Instruction;
        public PickupHudId[] Slots = new PickupHudId[4];
        public Image[] Sequence = new Image[8];
    }

    [Tooltip("These have to be placed in the same order as PlayerID enum")]
    public Panel[] Panels = new Panel[4];

    public void SetInstruction(PlayerID playerId, string text)
    {
        Panels[(int) playerId].Instruction.text = text;
    }

    /// <summary>
    /// The slot takes the pickup and shows its sprite. The world position is not used yet.
    /// </summary>
    public void AnimatePickup(PlayerID playerId, PickupID pickupId, int slot, Vector3 worldPosition)
    {
        var slotHud = Panels[(int) playerId].Slots[slot];
        slotHud.CurrentPickupId = pickupId;
        slotHud.CurrentImage.sprite = SpriteOf(pickupId);
    }

    public PickupID GetPickupId(PlayerID playerId, int slot)
    {
        return Panels[(int) playerId].Slots[slot].CurrentPickupId;
    }

    /// <summary>
    /// Shows the code's sprites in order, none of them marked yet, or hides the code.
    /// </summary>
    public void ShowSequence(PlayerID playerId, List<PickupID> sequence, bool show)
    {
        var images = Panels[(int) playerId].Sequence;
        for (var i = 0; i < sequence.Count; i++)
        {
            if (show)
            {
                images[i].sprite = SpriteOf(sequence[i]);
                images[i].color = Color.white;
            }

            images[i].enabled = show;
        }
    }

    /// <summary>
    /// Marks the code's entry at index as entered.
    /// </summary>
    public void UpdateSequence(PlayerID playerId, int index)
    {
        Panels[(int) playerId].Sequence[index].color = Color.green;
    }

    private static Sprite SpriteOf(PickupID pickupId)
    {
        return FSGSingleton<GameManager>.Instance.PickupItems2DSprites[(int) pickupId];
    }
}
