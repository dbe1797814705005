using UnityEngine;

/// <summary>
/// Class that tracks the abilities of the rider when a gadget is equipped
/// </summary>
public abstract class RiderGadgetBehaviour : MonoBehaviour
{
    protected RiderController _rider = null;
    protected GameObject _prefab;
    private bool _isEnabled;

    /// <summary>
    /// Setup the prefab based on the gadget
    /// </summary>
    protected abstract void SetupPrefab();

    protected abstract void OnStart();

    public RiderController Rider { get { return _rider; } }

    public Rigidbody Rigidbody { get { return _prefab != null ? _prefab.rigidbody : null; } }

    /// <summary>
    /// Gadget is enabled when the bike crashes and the gadget is not used up
    /// </summary>
    public bool IsEnabled
    {
        get { return _isEnabled; }
        set
        {
            // Acts only on a change. Each false-to-true change builds a new prefab, and turning it
            // off does nothing to the prefab here.
            if (_isEnabled != value)
            {
                _isEnabled = value;
                if (value)
                {
                    SetupPrefab();
                }
            }
        }
    }

    void Start()
    {
        IsEnabled = false;
        // _rider must be set before the first enable, because SetupPrefab reads it.
        _rider = gameObject.GetComponent<RiderController>();
        OnStart();
    }
}
