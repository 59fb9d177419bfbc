/*
 * Forwards Unity lifecycle callbacks to inspector-assigned UnityEvents, each gated by its own
 * serialized flag. Scene objects can then react to awake, enable, start, every frame, disable or
 * quit without code. The public properties let other scripts change the flags at runtime.
 */
using UnityEngine;
using UnityEngine.Events;

public class MonobehaviorEvents : MonoBehaviour
{

    [SerializeField] bool onAwake, onStart, _onEnable, onUpdate, _onDisable, _onApplicationQuit;
    [SerializeField] Events events;

    public bool OnAwake { get => onAwake; set => onAwake = value; }
    public bool OnStart { get => onStart; set => onStart = value; }
    public bool onEnable { get => _onEnable; set => _onEnable = value; }
    public bool OnUpdate { get => onUpdate; set => onUpdate = value; }
    public bool onDisable { get => _onDisable; set => _onDisable = value; }
    public bool onApplicationQuit { get => _onApplicationQuit; set => _onApplicationQuit = value; }

    /// <summary>
    /// Awake and OnEnable run before Start, so a flag changed through a property in another
    /// script's Start comes too late for these two.
    /// </summary>
    void Awake()
    {
        if (onAwake)
            events.onAwake.Invoke();
    }

    void OnEnable()
    {
        // onEnable here is the property that reads _onEnable, not the UnityEvent of the same name.
        if(onEnable)
            events.onEnable.Invoke();
    }

    void Start()
    {
        if (onStart)
            events.onStart.Invoke();
    }

    private void Update()
    {
        // When set, the event fires every frame, so its listeners run at frame rate.
        if (onUpdate)
            events.onUpdate.Invoke();
    }

    void OnDisable()
    {
        if (onDisable)
            events.onDisable.Invoke();
    }

    void OnApplicationQuit()
    {
        if (onApplicationQuit)
            events.onApplicationQuit.Invoke();
    }

    [System.Serializable]
    public class Events
    {
        public UnityEvent onAwake, onStart, onEnable, onUpdate, onDisable, onApplicationQuit;
    }
}
