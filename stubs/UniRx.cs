// Stand-in for UniRx: the reactive properties and operators that the game's scripts call. The Rx work
// (subjects, TakeUntil, Subscribe) is handed on to System.Reactive, referenced under the alias rx.
extern alias rx;
using System;
using System.Collections.Generic;
using rx::System.Reactive;
using rx::System.Reactive.Disposables;
using rx::System.Reactive.Linq;
using rx::System.Reactive.Subjects;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
    // A subscriber gets the current value at once, then each change.
    public class ReactiveProperty<T> : IObservable<T>
    {
        private readonly BehaviorSubject<T> subject;

        public ReactiveProperty(T initialValue) { subject = new BehaviorSubject<T>(initialValue); }

        public T Value
        {
            get => subject.Value;
            set
            {
                if (!EqualityComparer<T>.Default.Equals(subject.Value, value)) subject.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer) => subject.Subscribe(observer);
    }

    [Serializable]
    public class IntReactiveProperty : ReactiveProperty<int>
    {
        public IntReactiveProperty(int initialValue = 0) : base(initialValue) { }
    }

    [Serializable]
    public class FloatReactiveProperty : ReactiveProperty<float>
    {
        public FloatReactiveProperty(float initialValue = 0) : base(initialValue) { }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => source.Subscribe(Observer.Create(onNext));

        public static IObservable<T> TakeUntilDisable<T>(this IObservable<T> source, Component target) => source.TakeUntilDisable(target.gameObject);

        // Ends when the object is disabled or destroyed.
        public static IObservable<T> TakeUntilDisable<T>(this IObservable<T> source, GameObject target)
        {
            ObservableDisableTrigger trigger = target.GetComponent<ObservableDisableTrigger>() ?? target.AddComponent<ObservableDisableTrigger>();
            return source.TakeUntil(trigger.disabled);
        }

        public static IObservable<Unit> OnClickAsObservable(this Button button) => Observable.Create<Unit>(observer =>
        {
            UnityAction call = () => observer.OnNext(Unit.Default);
            button.onClick.AddListener(call);
            return Disposable.Create(() => button.onClick.RemoveListener(call));
        });
    }

    internal class ObservableDisableTrigger : MonoBehaviour
    {
        internal readonly Subject<Unit> disabled = new Subject<Unit>();

        private void OnDisable() => disabled.OnNext(Unit.Default);
    }
}
