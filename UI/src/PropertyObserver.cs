/*
 * Binds one model property to UnityEvent listeners. StartObserve subscribes to PropertyChanged,
 * and each change of the named property is read by reflection and passed to Events. The concrete
 * subclasses fix T so the component can be attached to objects.
 */
using System;
using System.ComponentModel;
using Models;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Watches the property named _propertyName of a model and raises Events with the value held at
/// StartObserve and then with each new value.
/// </summary>
public abstract class PropertyObserver<T> : MonoBehaviour
{
    [Serializable]
    public class ValueEvent : UnityEvent<T>
    {
    }

    [SerializeField]
    private string _propertyName = null;

    public ValueEvent Events = new ValueEvent();

    private INotifyPropertyChanged _model;

    public void StartObserve(INotifyPropertyChanged model)
    {
        // Detaches from any previous model first, so one observer follows one model at a time.
        StopObserve();
        _model = model;
        if (_model != null)
        {
            _model.PropertyChanged += OnPropertyChanged;
            // An empty name skips the initial call; no later change can match it either.
            if (!string.IsNullOrEmpty(_propertyName))
                OnPropertyChanged(_model, new PropertyChangedEventArgs(_propertyName));
        }
    }

    public void StopObserve()
    {
        if (_model != null)
        {
            _model.PropertyChanged -= OnPropertyChanged;
            _model = null;
        }
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == _propertyName)
        {
            // The value is looked up by name on the sender's runtime type, so the property must be
            // public and hold a T for the cast to succeed.
            Events.Invoke((T)sender.GetType().GetProperty(_propertyName).GetValue(sender));
        }
    }
}

public class IntObserver : PropertyObserver<int>
{
}

public class StringObserver : PropertyObserver<string>
{
}

public class SexObserver : PropertyObserver<Sex>
{
}

public class PlayerInfoObserver : PropertyObserver<PlayerInfo>
{
}
