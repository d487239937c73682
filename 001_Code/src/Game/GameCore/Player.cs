using System;
using UnityEngine;

namespace Game.GameCore
{
    /// <summary>
    /// The rocket. Once the game has started and the HUD has handed it its start speed and battery,
    /// it flies along x, gaining speed each second while the battery lasts.
    /// </summary>
    public class Player : MonoBehaviour
    {
        public static Player Instance;

        private float speed;
        private float light;
        private float powerAdd;
        private float lightLeft;
        private float distance;
        private bool hasSpeed;
        private bool hasLight;
        private bool isStart;
        private bool isCooling;

        void Awake()
        {
            Instance = this;
            GameEventManager.AddEventListener("update_init_rocket_power_val", update_init_rocket_power_val);
            GameEventManager.AddEventListener("update_init_light_val", update_init_light_val);
            GameEventManager.AddEventListener("update_rocket_power_add", update_rocket_power_add);
            GameEventManager.AddEventListener("GAME_START", GAME_START);
        }

        void OnDestroy()
        {
            GameEventManager.RemoveEventListner("update_init_rocket_power_val", update_init_rocket_power_val);
            GameEventManager.RemoveEventListner("update_init_light_val", update_init_light_val);
            GameEventManager.RemoveEventListner("update_rocket_power_add", update_rocket_power_add);
            GameEventManager.RemoveEventListner("GAME_START", GAME_START);
        }

        private void update_init_rocket_power_val(object obj)
        {
            speed = Convert.ToSingle(obj);
            hasSpeed = true;
        }
        private void update_init_light_val(object obj)
        {
            light = lightLeft = Convert.ToSingle(obj);
            hasLight = true;
        }
        private void update_rocket_power_add(object obj)
        {
            powerAdd = Convert.ToSingle(obj);
        }
        private void GAME_START(object obj)
        {
            isStart = true;
        }

        /// <summary>
        /// One step of flight: the score is the whole metres flown, the power the battery left as a
        /// fraction. An empty battery stops the rocket and cools it once.
        /// </summary>
        void FixedUpdate()
        {
            if (!isStart || !hasSpeed || !hasLight || isCooling)
            {
                return;
            }
            float step = speed * Time.deltaTime;
            distance += step;
            transform.localPosition = transform.localPosition + new Vector3(step, 0, 0);
            speed += powerAdd * Time.deltaTime;
            lightLeft -= Time.deltaTime;
            GameEventManager.DispatchEvent("I_UpdatecurrentScoreText", (int)distance);
            GameEventManager.DispatchEvent("UPDATE_ROCKET_POWER", light > 0 ? Math.Max(0f, lightLeft / light) : 0f);
            if (lightLeft <= 0)
            {
                isCooling = true;
                GameEventManager.DispatchEvent("ROCKET_COOLING");
            }
        }

        public void GameOver(bool isWin)
        {
            GameEventManager.DispatchEvent("I_showGameOverPanel", isWin);
            GameEventManager.DispatchEvent("OPEN_GAMEUI_RESULT", isWin);
        }
    }
}
