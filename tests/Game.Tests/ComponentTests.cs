/*
 * Each test builds game components with the shared GameTest helpers: Make with field-name and
 * value pairs, plus Inspector.Get, Set and New for fields and records. It then drives them by
 * raising event assets, changing variable assets, calling component methods or stepping time with
 * Engine.Step and Engine.Frame. Listeners append to a local list or counter in the order they
 * fire, and one assertion compares the whole sequence at the end. Because of this, the order of
 * the calls in each test is part of what it checks. Asset instances come from
 * ScriptableObject.CreateInstance and are placed into listener records before the components that
 * use them are made.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>The components that scenes wire: event and variable assets, timers, UI helpers, effects.</summary>
public class ComponentTests : GameTest
{
    /// <summary>
    /// Reads a UnityEvent field by name through Inspector, so a test can attach a listener to a
    /// component's response field that it cannot reach directly.
    /// </summary>
    static UnityEvent Event(object component, string field) => Inspector.Get<UnityEvent>(component, field);

    /// <summary>
    /// Creates T through Inspector.New and lets set fill in its fields. Returning the same object
    /// lets a listener record be built inline inside a list or array initializer.
    /// </summary>
    static T Listener<T>(System.Action<T> set) where T : new()
    {
        T listener = Inspector.New<T>();
        set(listener);
        return listener;
    }

    [Fact]
    public void EventAssets_RaiseReachesEachListenersResponse()
    {
        var results = new List<object>();
        var gameEvent = ScriptableObject.CreateInstance<GameEvent>();
        var boolEvent = ScriptableObject.CreateInstance<BoolEvent>();
        var floatEvent = ScriptableObject.CreateInstance<FloatEvent>();
        var intEvent = ScriptableObject.CreateInstance<IntEvent>();
        Make<GameEventListener>(("listeners", new List<GameEventListener.Listener> { Listener<GameEventListener.Listener>(l =>
        {
            l.Event = gameEvent;
            l.Response.AddListener(() => results.Add("raised"));
        }) }));
        Make<BoolEventListener>(("listeners", new List<BoolEventListener.Listener> { Listener<BoolEventListener.Listener>(l =>
        {
            l.Event = boolEvent;
            l.Response.AddListener(v => results.Add(v));
        }) }));
        Make<FloatEventListener>(("listeners", new List<FloatEventListener.Listener> { Listener<FloatEventListener.Listener>(l =>
        {
            l.Event = floatEvent;
            l.Response.AddListener(v => results.Add(v));
        }) }));
        IntEventListener ints = Make<IntEventListener>(("listeners", new List<IntEventListener.Listener> { Listener<IntEventListener.Listener>(l =>
        {
            l.Event = intEvent;
            l.Response.AddListener(v => results.Add(v));
        }) }));
        gameEvent.Raise();
        boolEvent.Raise(true);
        floatEvent.Raise(0.5f);
        intEvent.Raise(3);
        // Deactivating the int listener's object before the second raise is what keeps 4 out of
        // results, so the expected list ends at 3.
        ints.gameObject.SetActive(false);
        intEvent.Raise(4);
        Assert.Equal(new object[] { "raised", true, 0.5f, 3 }, results);
    }

    [Fact]
    public void VariableAssets_ListenersConditionalEventReadValueAndPopUp()
    {
        var results = new List<object>();
        var flag = ScriptableObject.CreateInstance<BoolVariableSO>();
        var number = ScriptableObject.CreateInstance<IntVariableSO>();
        Make<BoolVariableListener>(("listeners", new List<BoolVariableListener.Listener> { Listener<BoolVariableListener.Listener>(l =>
        {
            l.Event = flag;
            l.Response.AddListener(v => results.Add(v));
        }) }));
        // Toogle flips the default false to true, which gives the first true. Setting Value to
        // true again adds nothing to the expected list, so the listener hears only real changes.
        flag.Toogle();
        flag.Value = true;
        // With onTrue false, the response fires only while flag is false. The first Raise, with
        // flag true, adds nothing; the listener then records false, and the second Raise adds
        // "conditional False".
        ConditionalEvent conditional = Make<ConditionalEvent>(("boolVariable", flag), ("onTrue", false));
        Inspector.Get<UnityEventBool>(conditional, "response").AddListener(v => results.Add("conditional " + v));
        conditional.Raise();
        flag.Value = false;
        conditional.Raise();
        number.Value = 7;
        // Read passes the current 7 from number to the IntInfo's response, which gives the fourth
        // entry.
        ReadValue read = Make<ReadValue>(("intInfos", new[] { Listener<ReadValue.IntInfo>(i => i.intVariable = number) }));
        Inspector.Get<ReadValue.IntInfo[]>(read, "intInfos")[0].response.AddListener(v => results.Add(v));
        read.Read();
        // The first check runs with flag false and adds nothing. Setting flag to true makes the
        // bool listener add true, and the second check then fires responseOnTrue, which adds
        // "pop-up".
        PopUpTutorialHUD popUp = Make<PopUpTutorialHUD>(("firstTimePlaying", flag));
        Event(popUp, "responseOnTrue").AddListener(() => results.Add("pop-up"));
        popUp.CheckFirstPlaying();
        flag.Value = true;
        popUp.CheckFirstPlaying();
        Assert.Equal(new object[] { true, false, "conditional False", 7, true, "pop-up" }, results);
    }

    [Fact]
    public void FloatVariable_HitsMaxAndMinOnlyOnTheLimits()
    {
        var variable = ScriptableObject.CreateInstance<FloatVariableSO>();
        Inspector.Set(variable, "minMax", new Vector2(0, 2));
        var hits = new List<string>();
        Make<FloatVariableListener>(("listeners", new List<FloatVariableListener.Listener> { Listener<FloatVariableListener.Listener>(l =>
        {
            l.Event = variable;
            l.OnChangeEvent.AddListener(v => hits.Add("change " + v));
            l.OnHitMaxEvent.AddListener(v => hits.Add("max"));
            l.OnHitMinEvent.AddListener(v => hits.Add("min"));
            l.valueCheckEvents.Add(Listener<FloatVariableListener.ValueCheckEvent>(c =>
            {
                c.eCompareMode = FloatVariableListener.ECompareMode.GreaterThan;
                c.testValue = 1;
                c.OnCheck.AddListener(v => hits.Add("above 1"));
            }));
        }) }));
        // Traced with minMax (0, 2). Increase goes to 1, giving "change 1" but not "above 1",
        // since 1 is not greater than 1. Add(5) clamps to 2 and gives change, check and max in
        // that order. The second Add(5) leaves 2 unchanged and adds nothing. Decrease goes to 1
        // and then to 0, where "min" follows "change 0". The third Decrease stays at 0 and adds
        // nothing.
        variable.Increase();
        variable.Add(5);
        variable.Add(5);
        variable.Decrease();
        variable.Decrease();
        variable.Decrease();
        Assert.Equal(new[] { "change 1", "change 2", "above 1", "max", "change 1", "change 0", "min" }, hits);
    }

    [Fact]
    public void IntVariableListener_ChecksEqualsGreaterAndLess()
    {
        var variable = ScriptableObject.CreateInstance<IntVariableSO>();
        var hits = new List<string>();
        Make<IntVariableListener>(("listeners", new List<IntVariableListener.Listener> { Listener<IntVariableListener.Listener>(l =>
        {
            l.Event = variable;
            // In a foreach each iteration has its own mode variable, so every lambda records the
            // mode it was made for.
            foreach (var mode in new[] { IntVariableListener.ECompareMode.Equals, IntVariableListener.ECompareMode.GreaterThan, IntVariableListener.ECompareMode.LessThan })
                l.valueCheckEvents.Add(Listener<IntVariableListener.ValueCheckEvent>(c =>
                {
                    c.eCompareMode = mode;
                    c.testValue = 3;
                    c.OnCheck.AddListener(v => hits.Add(mode + " " + v));
                }));
        }) }));
        // With testValue 3, each new value matches exactly one mode: 3 is Equals, 4 is GreaterThan
        // and 2 is LessThan. That gives one entry per assignment.
        variable.Value = 3;
        variable.Value = 4;
        variable.Value = 2;
        Assert.Equal(new[] { "Equals 3", "GreaterThan 4", "LessThan 2" }, hits);
    }

    [Fact]
    public void DelayedEvent_FiresOnceOrRepeatsUntilRepeatIsTurnedOff()
    {
        int once = 0, repeated = 0;
        Event(Make<DelayedEvent>(("delay", 1f), ("onStart", true)), "response").AddListener(() => once++);
        DelayedEvent repeating = Make<DelayedEvent>(("delay", 1f), ("onStart", true), ("repeat", true));
        Event(repeating, "response").AddListener(() => repeated++);
        // Over 3.5 seconds with a 1-second delay, the one-shot timer fires once and the repeating
        // one fires at 1, 2 and 3 seconds.
        Engine.Step(3.5f);
        repeating.Repeat = false;
        // Repeat is off for these extra 3 seconds, and the expected count stays at 3, so no
        // further repeat fires after the switch.
        Engine.Step(3);
        Assert.Equal((1, 3), (once, repeated));
    }

    [Fact]
    public void Timers_MultipleUnscaledPauseAndFloatUp()
    {
        int multiple = 0, unscaled = 0;
        DelayedEvent many = Make<DelayedEvent>(("delay", 1f));
        Event(many, "response").AddListener(() => multiple++);
        // This timer counts unscaled time, so it still fires while StopTimeDuringUnscaledTime
        // holds timeScale at 0.
        Event(Make<DelayedEvent>(("delay", 1f), ("onStart", true), ("unscaledDeltaTime", true)), "response").AddListener(() => unscaled++);
        // Two StartMultipleTimer calls on one component give two timers. Each fires once, which is
        // why multiple ends at 2.
        many.StartMultipleTimer();
        many.StartMultipleTimer();
        TimeController time = Make<TimeController>();
        TransformController floating = Make<TransformController>(("speed", 2f), ("unscaledDeltaTime", true));
        time.StopTimeDuringUnscaledTime(1.5f);
        floating.MoveUpDuringTime(1);
        Engine.Step(0.5f);
        // Half a second in, timeScale is still 0, so neither scaled timer has fired. The unscaled
        // float at speed 2 has already risen close to 1 (2 × 0.5).
        Assert.Equal((0, 0f), (multiple, Time.timeScale));
        Assert.True(floating.transform.position.y > 0.9f);
        Engine.Step(2.5f);
        // Of the 3 seconds stepped, 1.5 pass with timeScale 0 and 1.5 scaled seconds remain, which
        // is more than the 1-second delay, so both timers fire. By the end the test expects the
        // floated object back at exactly y 0.
        Assert.Equal((2, 1, 1f, 0f), (multiple, unscaled, Time.timeScale, floating.transform.position.y));
        // ToggleTimeScale switches between 0 and 1, as the two asserts after it show.
        time.ToggleTimeScale();
        Assert.Equal(0, Time.timeScale);
        time.ToggleTimeScale();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MonobehaviorEvents_FireTheMessagesThatAreTurnedOn()
    {
        var seen = new List<string>();
        MonobehaviorEvents events = null;
        // The flags and listeners are set inside Engine.Build, and the test expects "awake" and
        // "start" in the list, so they are in place when those messages arrive.
        Engine.Build(() =>
        {
            events = new GameObject().AddComponent<MonobehaviorEvents>();
            Inspector.Set(events, "onAwake", true);
            Inspector.Set(events, "onStart", true);
            Inspector.Set(events, "_onDisable", true);
            Inspector.Set(events, "_onApplicationQuit", true);
            var all = Inspector.Get<MonobehaviorEvents.Events>(events, "events");
            all.onAwake.AddListener(() => seen.Add("awake"));
            all.onStart.AddListener(() => seen.Add("start"));
            // The update flag is never set, so this listener is expected to stay silent even
            // though Engine.Frame runs a frame.
            all.onUpdate.AddListener(() => seen.Add("update"));
            all.onDisable.AddListener(() => seen.Add("disable"));
            all.onApplicationQuit.AddListener(() => seen.Add("quit"));
        });
        Engine.Frame();
        // Quit is called before the object is deactivated, which is why "quit" comes before
        // "disable" in the expected list.
        Engine.Quit();
        events.gameObject.SetActive(false);
        Assert.Equal(new[] { "awake", "start", "quit", "disable" }, seen);
    }

    [Fact]
    public void HudHelpers_ShowHideToggleInvertAndFade()
    {
        HUDController hud = Make<HUDController>();
        CanvasGroup group = hud.GetComponent<CanvasGroup>();
        hud.ToogleVisibility();
        Assert.Equal((0f, false), (group.alpha, group.interactable));
        hud.ToogleVisibility();
        Assert.Equal((1f, true), (group.alpha, group.interactable));
        // The test expects SetInvertedAlpha(2) to leave alpha at 0.7.
        hud.SetInvertedAlpha(2);
        Assert.Equal(0.7f, group.alpha);
        hud.StartDecreasingAlpha(2);
        Engine.Step(0.2f);
        // The range fits alpha falling from 0.7 at 2 per second: 0.7 − 2 × 0.2 = 0.3.
        Assert.InRange(group.alpha, 0.25f, 0.35f);
        Engine.Step(0.5f);
        // Another 0.5 seconds would take alpha below zero, but the test expects it to stop at
        // exactly 0.
        Assert.Equal(0, group.alpha);
        PopUpTutorialHUD panel = Make<PopUpTutorialHUD>();
        panel.ToogleHUDVisibility();
        Assert.Equal(0, panel.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void UiHelpers_ToggleTextMoveAnimateAndLog()
    {
        Image on = Make<Image>(), off = Make<Image>();
        ToggleUIActions toggle = null;
        Engine.Build(() =>
        {
            toggle = new GameObject().AddComponent<ToggleUIActions>();
            Inspector.Set(toggle, "checkMarkOn", on);
            Inspector.Set(toggle, "checkMarkOff", off);
        });
        // Turning the Toggle off is expected to disable the on mark and enable the off mark.
        toggle.GetComponent<Toggle>().isOn = false;
        Assert.Equal((false, true), (on.enabled, off.enabled));
        TextController text = Make<TextController>(("percent", true));
        // 0.456 gives "45%", not "46%", so the percentage is cut off rather than rounded: 45.6
        // becomes 45.
        text.SetText(0.456f);
        Assert.Equal("45%", text.GetComponent<Text>().text);
        MoveTransform move = Make<MoveTransform>();
        move.SetYOrganMask(0);
        Assert.Equal(-6, move.transform.localPosition.y);
        AnimationController animation = Make<AnimationController>();
        animation.ToggleBool("Full");
        Assert.True(animation.GetComponent<Animator>().GetBool("Full"));
        animation.ResetAnimator();
        Assert.False(animation.GetComponent<Animator>().GetBool("Full"));
        Make<DebugController>().Log("logged");
        // log is the text captured by GameTest, so this checks that DebugController.Log writes the
        // message through to it.
        Assert.Contains("logged", log.ToString());
    }

    [Fact]
    public void Effects_AutoDestructRotateTranslateScrollAndKeep()
    {
        CFX_AutoDestructShuriken destroyed = Make<CFX_AutoDestructShuriken>();
        CFX_AutoDestructShuriken deactivated = Make<CFX_AutoDestructShuriken>(("OnlyDeactivate", true));
        CFX_AutoRotate rotate = Make<CFX_AutoRotate>(("rotation", new Vector3(0, 0, 90)));
        Transform center = Make<Camera>().transform;
        CFX_Demo_RotateCamera orbit = Make<CFX_Demo_RotateCamera>(("rotationCenter", center), ("speed", 90f));
        orbit.transform.position = new Vector3(0, 0, -10);
        CFX_Demo_Translate translate = Make<CFX_Demo_Translate>(("speed", 2f));
        MoveDownAndRepeat scroll = Make<MoveDownAndRepeat>(("speed", 4f));
        GameObject kept = Make<DontDestroyOnLoad>().gameObject;
        Make<DontDestroyOnLoad>();
        Engine.Step(1);
        // Assert.False on a destroyed component relies on the Object truth test, which gives false
        // once the object is destroyed.
        Assert.False(destroyed);
        Assert.False(deactivated.gameObject.activeSelf);
        Assert.Equal(90, rotate.transform.eulerAngles.z, 1);
        // The camera starts 10 units behind the center at z −10. At 90 degrees per second, one
        // second of orbit is expected to bring it to (−10, 0, 0).
        Assert.True(Vector3.Distance(new Vector3(-10, 0, 0), orbit.transform.position) < 0.01f);
        Assert.Equal(2, translate.transform.position.magnitude, 2);
        // At speed 4, one second moves the scroller down to y −4.
        Assert.Equal(-4, scroll.transform.localPosition.y, 2);
        Engine.Step(0.5f);
        // Half a second later it is expected between 2 and 3, above where it started, so it has
        // jumped back up rather than kept falling.
        Assert.InRange(scroll.transform.localPosition.y, 2f, 3f);
        // Two DontDestroyOnLoad objects were made, and only one is expected after the step.
        Assert.Single(Object.FindObjectsOfType<DontDestroyOnLoad>());
        // Between frames LoadScene runs at once, so by the next line the old scene has been
        // unloaded and the kept object must have survived it.
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Assert.True(kept);
    }
}
