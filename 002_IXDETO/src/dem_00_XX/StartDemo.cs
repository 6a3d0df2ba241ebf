/*
 * Runs a three-state demo (Idle, Intro, Working) on the object's animation, arrows, energy
 * material and particle field. Start puts everything in the idle look. StartScene plays intro with
 * the arrows hidden and the field off. NextStage shows the arrows, tints the energy blue, turns
 * emission on and plays working. OnDisable and OnEnable carry playback across deactivation by
 * saving and restoring the clip time.
 */
using UnityEngine;

namespace dem_00_XX
{
    public class StartDemo:Demo {

        enum State { Idle,Intro, Working};
        public ParticleSystem magnField;
        public Material energy;
        public Transform[] arrows;
        float lastTime;

        State currentState;

        void Start()
        {
            foreach (Transform t in arrows)
            {
                t.gameObject.GetComponent<Renderer>().enabled = false;
            }
            energy.SetColor("_TintColor",Color.black);
            magnField.enableEmission = false;
            currentState = State.Idle;
        }

        void Update()
        {}

        string GetAnimName(State state)
        {
            if (state == State.Idle)
            {
                return "idle";
            }
            if (state == State.Intro)
            {
                return "intro";
            }
            if (state == State.Working)
            {
                return "working";
            }
            // Any other state maps to the empty string.
            return string.Empty;
        }

        void EnableArrows(bool state)
        {
            foreach (Transform t in arrows)
            {
                t.gameObject.GetComponent<Renderer>().enabled = state;
            }
        }

        void OnDisable()
        {
            // Only the intro position is saved; in other states lastTime keeps its previous value.
            if (currentState == State.Intro)
            {
                lastTime = GetComponent<Animation>()["intro"].time;
            }
            Debug.Log (lastTime);
        }

        void OnEnable()
        {
            if (currentState == State.Working)
            {
                // Working restarts at Time.time seconds into the clip, not where it stopped, and
                // the method returns before the intro branch.
                GetComponent<Animation>()["working"].time = Time.time;
                GetComponent<Animation>()["working"].enabled = true;
                return;
            }
            if (currentState == State.Intro)
            {
                GetComponent<Animation>()["intro"].time = lastTime;;
                GetComponent<Animation>()["intro"].enabled = true;
            }
        }

        #region Interface Impl
        public void StartScene()
        {
            energy.SetColor("_TintColor", Color.black);
            magnField.enableEmission = false;
            GetComponent<Animation>().Play("intro");
            currentState = State.Intro;
            EnableArrows(false);
        }

        public void NextStage()
        {
            EnableArrows(true);
            energy.SetColor ("_TintColor",Color.blue);
            magnField.enableEmission = true;
            GetComponent<Animation>().Play("working");
            currentState = State.Working;
        }
        #endregion
    }
}
