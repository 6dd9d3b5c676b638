/*
 * Tracks a timed entry of up to eight distinct key values against a target list. AddButton records
 * each new value and compares the entry so far with CompleteKeys. Update counts down the timer and
 * resets when it expires. GenerateCodeForSequence builds the target from the player's pickups plus
 * four arrows in shuffled order. Start must run first so the player reference and timer are set.
 */
using System.Collections.Generic;
using UnityEngine;

    public class KeyCombo : MonoBehaviour
    {
        public List<int> Keys = new List<int>();

        public List<int> CompleteKeys = new List<int>();


        //Timer
        private float DefaultTimer = 5;

        private float KeyCombinationTimer;
        private int Counter = 0;

        //bool
        private bool _isCodeMode = false;


        private Player _playerScript;

        void Start()
        {
            _playerScript = GetComponent<Player>();

            KeyCombinationTimer = DefaultTimer;

            Counter = 0;
        }

        public void AddButton(int value)
        {
            // Input after the eighth accepted key is ignored. A repeated value is dropped without
            // being counted, so each target value can be entered only once.
            if (Counter < 8)
            {
                _isCodeMode = true;

                if (Keys.Contains(value) == false)
                {
                    Keys.Add(value);
                    Counter++;
                    CheckSequence();
                }
            }
        }

        void Update()
        {
            if (_isCodeMode)
            {
                KeyCombinationTimer -= Time.deltaTime;

                // Eight distinct matching keys count as success. That is four pickup ids plus the
                // four arrows.
                if (Counter == 8)
                {
                    CorrectSequence();
                }
            }

            // The expiry check sits outside code mode. Reset restores a positive timer, so nothing
            // fires while idle.
            if (KeyCombinationTimer <= 0)
            {
                Reset();
            }
        }

        //reset 
        private void Reset()
        {
            Debug.Log("Reset");
            _isCodeMode = false;
            KeyCombinationTimer = DefaultTimer;
            Counter = 0;
            Keys.Clear();
        }

        //if correct sequence , do something
        private void CorrectSequence()
        {
            Debug.Log("Sequence Correct: :DDoor Open.");
            Reset();
        }

        private void CheckSequence()
        {
            // Compares each entered key with the target at the same index, and any mismatch clears
            // the entry. This indexes CompleteKeys, so GenerateCodeForSequence must have filled it
            // with at least as many entries as Keys.
            for (int i = 0; i < Keys.Count; i++)
            {
                if (Keys[i] == CompleteKeys[i])
                {
                    Debug.Log("Correct");
                }
                else
                {
                    Reset();
                }
            }
        }

        public void GenerateCodeForSequence()
        {
            CompleteKeys.Clear();
            foreach (var pickupId in _playerScript.PickupItems)
            {
                CompleteKeys.Add((int) pickupId);
            }

            CompleteKeys.Add((int) PickupID.Up);
            CompleteKeys.Add((int) PickupID.Down);
            CompleteKeys.Add((int) PickupID.Left);
            CompleteKeys.Add((int) PickupID.Right);
            
            GameConstants.ShuffleList(CompleteKeys);
            
            // Code mode starts the countdown in Update right away.
            _isCodeMode = true;
        }
    }
