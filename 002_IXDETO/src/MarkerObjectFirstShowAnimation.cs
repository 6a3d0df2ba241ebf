/*
 * Plays a one-time appearance animation, and optionally repeated particle effects, for objects
 * under a marker the first time they are detected. Start collects targets from an ObjectSwitcher
 * (on this object or the first among its children) or else from the marker's direct children. It
 * then hooks OnDetect to the detection zone's onDetect event and, with a switcher, to the
 * switcher's activation callback. OnDetect chooses the next target from the detection strategy's
 * type and the interface settings. ShowCustomAnimation then parents that target under a generated
 * object carrying a random clip, and restores the original parent when the clip ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarkerObjectFirstShowAnimation : MonoBehaviour {
    private ObjectSwitcher ObjectSwitcher;
    /// <summary>
    /// One entry per target in switcher or child order; it stays null when no MarkerObject is
    /// found, and in that case Start subscribes to nothing.
    /// </summary>
    private List<FirstShowInfo> infoList;

    private MarkerObject markerObject;
    private Action<GameObject> onDetectWithParam;
    private Action onDetectWithoutParam;

    void Start () {
        markerObject = GetComponent<MarkerObject>();
        onDetectWithParam = (o) => OnDetect(o);
        onDetectWithoutParam = () => OnDetect(null);
        

        if (markerObject == null)
        {
            return;
        }

        infoList = new List<FirstShowInfo>();

        
        // Prefers a switcher on this object; otherwise takes the first one among the children,
        // including inactive ones.
        ObjectSwitcher = GetComponent<ObjectSwitcher>();
        if (ObjectSwitcher == null)
        {
            var branches = GetComponentsInChildren<ObjectSwitcher>(true);
            if (branches != null && branches.Length > 0)
            {
                ObjectSwitcher = branches[0];
            }
        }

        if (ObjectSwitcher != null)
        {
            // Reading ListOfGameObjects runs the switcher's pending initialization, which clears
            // its OnAfterGameObjectActive; doing this before subscribing below keeps the
            // subscription in place.
            foreach (var o in ObjectSwitcher.ListOfGameObjects)
            {
                var fsInfo = new FirstShowInfo
                {
                    Target = o,
                    InitLocalScale = o.transform.localScale,
                    IsShown = false
                };

                infoList.Add(fsInfo);
            }

            ObjectSwitcher.OnAfterGameObjectActive += onDetectWithParam;
            GUIManager.Instance.MarkerDetectionZone.onDetect += onDetectWithoutParam;
        }
        else
        {
            // Without a switcher, the marker's direct children are the targets, and only the
            // detection zone event drives OnDetect.
            for (int i = 0; i < markerObject.transform.childCount; i++)
            {
                var o = markerObject.transform.GetChild(i).gameObject;
                var fsInfo = new FirstShowInfo
                {
                    Target = o,
                    InitLocalScale = o.transform.localScale,
                    IsShown = false
                };

                 infoList.Add(fsInfo);
            }

            GUIManager.Instance.MarkerDetectionZone.onDetect += onDetectWithoutParam;
        }
    }

    /// <summary>
    /// Acts only on the first entry not yet shown. If a preferred object is given and that entry is
    /// not it, the call returns with no change. If the strategy is neither known type, the entry is
    /// skipped and the loop moves on. With the animation setting off, IsShown never turns true
    /// here, so the same entry is picked again on the next detection.
    /// </summary>
    private void OnDetect(GameObject prefer = null)
    {
        foreach (var info in infoList)
        {
            if (info.IsShown == false)
            {
                if (prefer != null && info.Target != prefer)
                {
                    return;
                }
                // With a switcher strategy only the animation is started; activating the target is
                // left to the switcher.
                if(GUIManager.Instance.MarkerDetectionZone.MarkerDetectionStrategy is MarkerDetectionStrategyWithSwitcher)
                {
                    if (BaseSettings<InterfaceSettings>.Instance.ShowAnimationOnMarkerAppearance.Value)
                    {
                        StartCoroutine(ShowCustomAnimation(info, ObjectSwitcher.transform));
                    }
                    return;
                }
                if(GUIManager.Instance.MarkerDetectionZone.MarkerDetectionStrategy is MarkerDetectionStrategyWithoutSwitcher)
                {
                    if (BaseSettings<InterfaceSettings>.Instance.ShowAnimationOnMarkerAppearance.Value)
                    {
                        StartCoroutine(ShowCustomAnimation(info, markerObject.transform));
                    }
                    // Without a switcher the target is activated here, whether or not the
                    // animation runs.
                    info.Target.SetActive(true);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Marks the entry shown first, so detections that arrive while the clip plays skip it. The
    /// target is moved under a new dummy at the parent's origin with identity local scale and
    /// rotation. The clip plays on the dummy, and after it stops the target goes back to the parent
    /// and the dummy is destroyed.
    /// </summary>
    private IEnumerator ShowCustomAnimation(FirstShowInfo info, Transform parent)
    {   
        info.IsShown = true;

        GameObject dummy = new GameObject("dummy");
        dummy.transform.parent = parent;
        dummy.transform.localPosition = Vector3.zero;
        dummy.transform.localScale = Vector3.one;
        dummy.transform.localRotation = Quaternion.Euler(Vector3.zero);

        info.Target.transform.parent = dummy.transform;

        // The Animation component is added to the dummy, not the target, so the clip plays on the
        // dummy and the target moves with it as a child.
        var anim = dummy.AddComponent<Animation>();
        string animName;
        var animClip = RandomAnimationClip(out animName);
        anim.AddClip(animClip, animName);
        
        anim.Play(animName);

        if(BaseSettings<InterfaceSettings>.Instance.ShowEffectOnMarkerAppearance.Value)
        {
            // The effect prefab is chosen once. While the clip plays, one copy is spawned at the
            // dummy's position about every 0.1 seconds, e.g. roughly ten copies for a one-second
            // clip.
            var effect = CreateRandomEffectDelegate(dummy.transform);
            while (anim.isPlaying)
            {
                effect();

                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            // Without effects the loop just polls once per frame until the clip stops.
            while (anim.isPlaying)
            {
                yield return 0;
            }
        }


        info.Target.transform.parent = parent;
        Destroy(dummy);

        yield return 0;
    }

    void Update()
    {

    }

    /// <summary>
    /// Picks one of six clip names uniformly with a fresh System.Random and loads it from the
    /// MarkerShowAnimation resources folder. The name is returned as well, because AddClip and Play
    /// address clips by name.
    /// </summary>
    private AnimationClip RandomAnimationClip(out string animName)
    {
        var animNames = new[]
        {
            "ShowMarkerAnimation1", "ShowMarkerAnimation2", "ShowMarkerAnimation3", "ShowMarkerAnimation4",
            "ShowMarkerAnimation5", "ShowMarkerAnimation6"
        };

        int ind = new System.Random().Next(0, animNames.Length);
        animName = animNames[ind];
        return Resources.Load("MarkerShowAnimation/" + animName) as AnimationClip;
    }
    /// <summary>
    /// The index is fixed when the delegate is made, so each call loads the same prefab through
    /// Resources.Load. The copy is placed at the target's position at that moment, with no
    /// rotation.
    /// </summary>
    private Action CreateRandomEffectDelegate(Transform target)
    {
        var effectNames = new[]{
            "Effects/Projectile/horizontalLightning", "Effects/HappyNewYear", "Effects/groundLightsBase", "Effects/ChaosExplosion",
            "Effects/Projectile/ChaosMissile", "Effects/RainbowExplosionBase", "Effects/Projectile/RainbowBallBase", "Effects/Projectile/greenFireBallBase",
            "Effects/visionBuff", "Effects/Projectile/arcaneMissileBase", "Effects/Ritual/manaRitual"
        };

        var effectIndex = new System.Random().Next(0, effectNames.Length);
        
        return new Action(() => Instantiate(Resources.Load(effectNames[effectIndex]), target.position, Quaternion.Euler(0, 0, 0)));
    }

    /// <summary>
    /// A reference type, so setting IsShown inside the coroutine changes the entry held in
    /// infoList.
    /// </summary>
    class FirstShowInfo
    {
        public GameObject Target;
        public Vector3 InitLocalScale;
        public bool IsShown;
    }
}
