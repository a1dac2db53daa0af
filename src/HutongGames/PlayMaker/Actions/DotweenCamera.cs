/*
 * Animates one float property of a Camera on the target GameObject with DOTween when the state is
 * entered. OnEnter turns the inspector fields into a single TweenParams that carries delay,
 * auto-kill, speed basis, relative mode, loops, ID, ease, update timing and a completion callback.
 * It then creates the camera tween and copies those settings onto it. Completion comes back
 * through MyCallback, which sets DotweenDone, sends the finish event and finishes the action.
 * OnExit kills a tween that is still running, unless a start event was sent, in which case the
 * action already finished in OnEnter and the tween is left to play on.
 */
using HutongGames.PlayMaker;
using DG;
using UnityEngine;
using DG.Tweening;

namespace HutongGames.PlayMaker.Actions
{
    [HelpUrl ("http://dotween.demigiant.com/documentation.php")]
    [ActionCategory("Dotween Actions")]
    [Tooltip("Tweens a Camera's farClipPlane / fieldOfView / nearClipPlane / orthographicSize ")]
    public class DotweenCamera : FsmStateAction
    {
        /// <summary>
        /// This is resolved once in OnEnter. Its Camera component is what gets tweened, and the
        /// same object can also become the tween's ID.
        /// </summary>
        [ActionSection("Setup")]
        [CheckForComponent(typeof(Camera))]
        public FsmOwnerDefault gameObject;
        /// <summary>
        /// This picks which Camera property OnEnter tweens. The four names match the four cases of
        /// the last switch in OnEnter, one DOTween camera shortcut each.
        /// </summary>
        public doTweenType dotweenTypeSelect;
        public enum doTweenType
        {
            farClipPlane,
            fieldOfView,
            nearClipPlane,
            orthographicSize,
        }

        /// <summary>
        /// This is the end value of the tween. When setRelative is true, DOTween adds it to the
        /// property's start value, so a field of view of 60 with to = 10 ends at 70.
        /// </summary>
        [ActionSection("Setup")]
        [UIHint(UIHint.FsmFloat)]
        public FsmFloat to;

        /// <summary>
        /// This is the tween time in seconds, or, when isSpeedBased is true, units per second. For
        /// example, a field of view moving 60 to 90 at 15 takes 2 seconds. Reset sets it to 0.
        /// </summary>
        [ActionSection("Time Setup")]
        public FsmFloat duration;
        [UIHint(UIHint.FsmBool)]
        [Tooltip("If isSpeedBased is TRUE sets the tween as speed based (the duration will represent the number of units/degrees the tween moves x second). ")]
        public FsmBool isSpeedBased;

        /// <summary>
        /// The value none maps to Linear, and AnimationCurve uses the curve field. Every other name
        /// maps to the DOTween ease of the same name.
        /// </summary>
        [ActionSection("Ease Setup")]
        public setEaseType easeTypeSelect;
        public enum setEaseType : int
        {
            none,
            AnimationCurve,
            InSine,
            OutSine,
            InOutSine,
            InQuad,
            OutQuad,
            InOutQuad,
            InCubic,
            OutCubic,
            InOutCubic,
            InQuart,
            OutQuart,
            InOutQuart,
            InQuint,
            OutQuint,
            InOutQuint,
            InExpo,
            OutExpo,
            InOutExpo,
            InCirc,
            OutCirc,
            InOutCirc,
            InElastic,
            OutElastic,
            InOutElastic,
            InBack,
            OutBack,
            InOutBack,
            InBounce,
            OutBounce,
            InOutBounce,
        }

        /// <summary>
        /// This curve is read only when easeTypeSelect is AnimationCurve.
        /// </summary>
        [Tooltip("Only works if ease is set to curve!)")]
        public FsmAnimationCurve animationCurve;


        /// <summary>
        /// When this is true, the chosen named ease, Linear included, is wrapped by
        /// EaseFactory.StopMotion so the value moves in steps at easeFactoryFps frames per second.
        /// The AnimationCurve case never checks this flag.
        /// </summary>
        [ActionSection("Ease Extra Layer Setup")]
        [UIHint(UIHint.FsmBool)]
        [Tooltip("extra layer you can add to your easings, making them behave as if they were playing in stop-motion")]
        public FsmBool enableEaseFactory;
        /// <summary>
        /// This is the step rate passed to StopMotion. It has an effect only when enableEaseFactory
        /// is true, and Reset sets it to 0.
        /// </summary>
        [UIHint(UIHint.FsmInt)]
        public FsmInt easeFactoryFps;
        
        /// <summary>
        /// IDs are applied in the order tag, typed ID, then GameObject, all on the same
        /// TweenParams. Each later SetId replaces the one before, so with all three set, the
        /// GameObject ends up as the ID.
        /// </summary>
        [ActionSection("Tween ID")]
        [UIHint(UIHint.Tag)]
        [Tooltip("Set ID to Tag")]
        [Title("Use Tag as ID")]
        public FsmString tag;
        [UIHint(UIHint.FsmString)]
        [Title ("Input new ID")]
        public FsmString orInputID;
        [Title ("GameObject as ID")]
        [UIHint(UIHint.FsmBool)]
        public FsmBool gameObjectId;
        // -1 will make the tween run unstil finished manually or onExit
        // if set to e.g. 2 it will loop twice then stop automatically
        [ActionSection("Loop")]
        public FsmBool loopDontFinish;
        /// <summary>
        /// This is read only when loopDontFinish is false, through settingLoops, and it has no
        /// effect when loopTypeSelect is None.
        /// </summary>
        [Tooltip ("Setting loops to -1 will make the tween loop infinitely. ")]
        [Title ("Set Loop quantity")]
        public FsmInt loopsQuantity;
        /// <summary>
        /// This is the loop count actually passed to SetLoops, worked out on each entry: -1 when
        /// loopDontFinish is true, otherwise loopsQuantity. For example, loopDontFinish false with
        /// loopsQuantity 2 gives 2.
        /// </summary>
        int settingLoops = 0; //Ignore this. used by FSM to get info on how many loops it is set to

        /// <summary>
        /// None skips SetLoops entirely and is also one of the conditions for the warning in
        /// OnExit. Restart, Yoyo and Incremental map to the DOTween loop types of the same name.
        /// </summary>
        public loopType loopTypeSelect;
        public enum loopType : int {
            None,
            Restart,
            Yoyo,
            Incremental,
        }

        /// <summary>
        /// With this true, to is treated as an offset from the start value rather than as the final
        /// value.
        /// </summary>
        [Tooltip("If TRUE sets the tween as relative (the endValue will be calculated as startValue + endValue instead of being used directly). ")]
        [ActionSection("Other Settings")]
        [UIHint(UIHint.FsmBool)]
        public FsmBool setRelative;
        /// <summary>
        /// This is the number of seconds the tween waits before it starts. The editor slider limits
        /// it to between 0 and 10.
        /// </summary>
        [UIHint(UIHint.FsmFloat)]
        [HasFloatSlider(0, 10f)]
        public FsmFloat setDelay;

        /// <summary>
        /// This chooses which Unity update loop drives the tween: Normal, Late or Fixed.
        /// </summary>
        public updateType updateTypeSelect;
        public enum updateType : int {
            Normal,
            Late,
            Fixed,
            
        }

        /// <summary>
        /// This is cleared at the start of every OnEnter and set only by MyCallback. So after entry
        /// it reads true only once the current tween has completed.
        /// </summary>
        [Title ("is finished")]
        [UIHint(UIHint.FsmBool)]
        [ActionSection ("Events")]
        [Tooltip ("Will set to TRUE when Tween is finished")]
        public FsmBool DotweenDone;

        /// <summary>
        /// This is passed straight to SetAutoKill. When it is false, a completed tween stays alive,
        /// and OnExit may still kill it through the stored handle.
        /// </summary>
        [Title ("Clear on Exit")]
        [Tooltip ("If TRUE the tween will be killed as soon as it completes, otherwise it will stay in memory and you'll be able to reuse it.")]
        public FsmBool setAutoKill;

        // Events
        public FsmEvent startEvent;
        /// <summary>
        /// finishEvent, if set, is sent from MyCallback when the tween completes. startEvent, if
        /// set, is sent right after the tween is created.
        /// </summary>
        public FsmEvent finishEvent;
       
        // Trying out 'TweenParams'
        // Parameters
        TweenParams setLoopData;
        TweenParams setID;
        TweenParams setEase;
        TweenParams setUpdate;
        TweenParams setFinal;
        /// <summary>
        /// This holds the tween created by the most recent OnEnter, so that OnExit can kill it. It
        /// stays null if no tween was created.
        /// </summary>
        Tweener tween;

        // Sum debug thing - tells you if tween worked or not
        [UIHint(UIHint.Description)]
        [ActionSection ("")]
        public string descriptionArea = "Minimum Dotween version requirement: v1.0.770";
        /// <summary>
        /// OnExit logs this when the state is left before a one-shot tween completed and no start
        /// event was sent.
        /// </summary>
        string debugString = " ...mmm did 'DoTween' work ?? ";


        /// <summary>
        /// Reset restores the editor defaults. The three ID fields are made to use a variable
        /// without naming one, which leaves them None, so OnEnter's ID checks skip them until they
        /// are assigned.
        /// </summary>
        public override void Reset()
        {
            
            duration = 0f;
            setDelay = 0f;
            isSpeedBased = false;
            settingLoops = 0;
            enableEaseFactory = false;
            easeFactoryFps = 0;
            setRelative = false;
            DotweenDone = false;
            setAutoKill = false;
            orInputID = new FsmString { UseVariable = true }; 
            tag = new FsmString { UseVariable = true }; ;
            gameObjectId = new FsmBool { UseVariable = true };
            startEvent = null;
            finishEvent = null;
            loopDontFinish = false;
            loopsQuantity = 0;
        }

        /// <summary>
        /// Order matters here. The loop count is worked out first, and then every option is put on
        /// setFinal before SetAs copies it onto the new tween. An option added to setFinal after
        /// the tween is created would not reach that tween.
        /// </summary>
        public override void OnEnter()
        {
            // Onenter ****************************************************
            var go = Fsm.GetOwnerDefaultTarget(gameObject);
            // The flag is reset first so a state that is entered again after an earlier completion
            // does not report a stale true.
            DotweenDone.Value = false;

            // check if Finish on Exit?
            if ( loopDontFinish.Value == true )
            {
                settingLoops = -1; // simulates 'infinite' loops
            }
            else
            {
                // A count of 0 or 1 plays the tween once, and any other positive count plays it
                // that many times.
                settingLoops = loopsQuantity.Value;
            }

            // Set the TweenParams and its parameters...
            setFinal = new DG.Tweening.TweenParams().SetDelay(setDelay.Value).SetAutoKill(setAutoKill.Value).SetSpeedBased(isSpeedBased.Value).SetRelative(setRelative.Value).OnComplete(MyCallback);

            // Loop options
            switch (loopTypeSelect)
            {
                // With None, SetLoops is never called, so the tween plays once even if a loop
                // count was entered. Any nonzero count only triggers the warning below.
                case loopType.None:
                    // Nothing set
                    if (settingLoops > 0 || settingLoops < 0)
                    {
                        Debug.LogWarning ("!!! Loop Time is set but no 'Loop Type' is selected !!! ");
                    }
                    break;
                case loopType.Yoyo:
                    // A count of -1 makes DOTween loop forever. Such a tween never completes, so
                    // MyCallback never runs, DotweenDone stays false, and only leaving the state
                    // stops it.
                    setFinal.SetLoops(settingLoops, DG.Tweening.LoopType.Yoyo);
                    break;
                case loopType.Restart:
                    setFinal.SetLoops(settingLoops, DG.Tweening.LoopType.Restart);
                    break;
                case loopType.Incremental:
                    // Incremental starts each loop from where the last one ended. For example, a
                    // field of view tweened from 60 to 70 over 3 loops goes 60 to 70, then 70 to
                    // 80, then 80 to 90.
                    setFinal.SetLoops(settingLoops, DG.Tweening.LoopType.Incremental);
                    break;
            }

            // ID Options
            //Tag as ID - Will override Add Tween ID in Fsm
            if (!tag.IsNone){
                // Unlike the typed ID below, the tag is applied whenever the field is not None.
                // Any later ID that is set replaces it.
                setFinal.SetId(tag.Value);
            }
            // Create new ID - Will override Tag
            var theInputID = (orInputID.IsNone) || (orInputID == null) || (string.IsNullOrEmpty(orInputID.Value));
            if (!theInputID)
            {
                setFinal.SetId(orInputID.Value);
            }

            // GameObject as ID
            var gameObjectAsID = (gameObjectId.IsNone) || (gameObjectId.Value == false);
            if (!gameObjectAsID)
            {
                setFinal.SetId(Fsm.GetOwnerDefaultTarget(gameObject));
            }

            // In every named case, the two checks on enableEaseFactory are mutually exclusive, so
            // exactly one SetEase runs: either the plain ease or the same ease wrapped by
            // StopMotion.
            switch (easeTypeSelect)
            {
                case setEaseType.none:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.Linear);      // Sets to 'Linear'
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        // With the ease factory on, none still means Linear, but now it moves in
                        // steps at easeFactoryFps.
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.Linear));      // Sets to 'Linear' 
                    }
                    break;
                case setEaseType.InSine:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InSine);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InSine));      
                    }
                    break;
                case setEaseType.OutSine:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.OutSine);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.OutSine));      
                    }
                    break;
                case setEaseType.InOutSine:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InOutSine);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InOutSine));
                    }
                    break;
                case setEaseType.InQuad:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InQuad);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InQuad));      
                    }
                    break;
                case setEaseType.OutQuad:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.OutQuad);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.OutQuad));      
                    }
                    break;
                case setEaseType.InOutQuad:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InOutQuad);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InOutQuad));      
                    }
                    break;
                case setEaseType.InCubic:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InCubic);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InCubic));      
                    }
                    break;
                case setEaseType.OutCubic:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.OutCubic);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.OutCubic));      
                    }
                    break;
                case setEaseType.InOutCubic:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InOutCubic);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InOutCubic));      
                    }
                    break;
                case setEaseType.InQuart:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InQuart);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InQuart));      
                    }
                    break;
                case setEaseType.OutQuart:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.OutQuart);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.OutQuart));      
                    }
                    break;
                case setEaseType.InOutQuart:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InOutQuart);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InOutQuart));      
                    }
                    break;
                case setEaseType.InQuint:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InQuint);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InQuint)); 
                    }
                    break;
                case setEaseType.OutQuint:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.OutQuint);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.OutQuint));      
                    }
                    break;
                case setEaseType.InOutQuint:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InOutQuint);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InOutQuint));
                    }
                    break;
                case setEaseType.InExpo:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InExpo);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InExpo));      
                    }
                    break;
                case setEaseType.OutExpo:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.OutExpo);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.OutExpo));      
                    }
                    break;
                case setEaseType.InOutExpo:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InOutExpo);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InOutExpo));      
                    }
                    break;
                case setEaseType.InCirc:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InCirc);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InCirc));      
                    }
                    break;
                case setEaseType.OutCirc:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.OutCirc);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.OutCirc));      
                    }
                    break;
                case setEaseType.InOutCirc:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InOutCirc);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InOutCirc));      
                    }
                    break;
                case setEaseType.InElastic:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InElastic);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InElastic));      
                    }
                    break;
                case setEaseType.OutElastic:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.OutElastic);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.OutElastic));      
                    }
                    break;
                case setEaseType.InOutElastic:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InOutElastic);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InOutElastic));      
                    }
                    break;
                case setEaseType.InBack:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InBack);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InBack));      
                    }
                    break;
                case setEaseType.OutBack:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.OutBack);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.OutBack));      
                    }
                    break;
                case setEaseType.InOutBack:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InOutBack);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InOutBack));      
                    }
                    break;
                case setEaseType.InBounce:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InBounce);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InBounce));      
                    }
                    break;
                case setEaseType.OutBounce:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.OutBounce);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.OutBounce));      
                    }
                    break;
                case setEaseType.InOutBounce:
                    if (enableEaseFactory.Value == false)
                    {
                        setFinal.SetEase(DG.Tweening.Ease.InOutBounce);      
                    }
                    if (enableEaseFactory.Value == true)
                    {
                        setFinal.SetEase(DG.Tweening.EaseFactory.StopMotion(easeFactoryFps.Value, DG.Tweening.Ease.InOutBounce));      
                    }
                    break;
                case setEaseType.AnimationCurve:
                    // The curve supplies the easing shape directly. This case has no StopMotion
                    // branch, so enableEaseFactory has no effect here.
                    setFinal.SetEase(animationCurve.curve);
                    break;
            }

            // Update Options
            switch (updateTypeSelect)
            {
                case updateType.Normal:
                    // Passing false for the second argument keeps the tween tied to
                    // Time.timeScale, so pausing or slowing game time also pauses or slows the
                    // tween. All three cases pass false.
                    setFinal.SetUpdate(DG.Tweening.UpdateType.Normal, false);      
                    break;
                case updateType.Fixed:
                    setFinal.SetUpdate(DG.Tweening.UpdateType.Fixed, false);      
                    break;
                case updateType.Late:
                    setFinal.SetUpdate(DG.Tweening.UpdateType.Late, false);      
                    break;
            }

            
            switch (dotweenTypeSelect) {
                case  doTweenType.farClipPlane:
                    // Each camera shortcut tweens from the property's current value to to.Value
                    // over duration.Value. SetAs then copies everything gathered in setFinal onto
                    // the new tween, including the OnComplete callback that runs MyCallback.
                    tween = go.GetComponent<Camera>().DOFarClipPlane(to.Value,duration.Value).SetAs(setFinal);
                    break;
                case doTweenType.fieldOfView:
                    tween = go.GetComponent<Camera>().DOFieldOfView(to.Value,duration.Value).SetAs(setFinal);
                    break;
                case doTweenType.nearClipPlane:
                    tween = go.GetComponent<Camera>().DONearClipPlane(to.Value,duration.Value).SetAs(setFinal);
                    break;
                case doTweenType.orthographicSize:
                    tween = go.GetComponent<Camera>().DOOrthoSize(to.Value,duration.Value).SetAs(setFinal);
                    break;
            }
            // Start Event - if not set to 'None' then it'll send event. Nice for FSMs outside of this one
            if (startEvent != null){
                Fsm.Event(startEvent);
                Finish ();
            }

        } //End of 'On Enter'

        /// <summary>
        /// The warning is logged only for a plain one-shot setup: loop type None, no start event,
        /// and no completion yet. In practice that means the state was left while the tween was
        /// still running.
        /// </summary>
        public override void OnExit()
        {
            if ((DotweenDone.Value == false) && (startEvent == null) && (loopTypeSelect == 0) ) 
            {
               Debug.LogWarning (debugString);
            }
            // A tween still running when the state is left stops with it, unless a start event
            // handed it on.
            if (startEvent == null && tween != null)
            {
                // Killing the tween does not complete it, so MyCallback does not run, DotweenDone
                // stays false and finishEvent is not sent.
                tween.Kill();
            }
        }

        // Callback to turn the 'Done' bool to true, when dotween is done...
        void MyCallback()
        {
            // MyCallback is reached through the OnComplete registered on setFinal. The flag is set
            // before the event is sent, so anything reacting to finishEvent already sees it as
            // true.
            DotweenDone.Value = true;
            if(finishEvent != null) {
                Fsm.Event(finishEvent);
            }
            // This finishes the action whether or not a finishEvent is set, so a state waiting on
            // this action can move on once the tween completes.
            Finish();
        }
    }
}
