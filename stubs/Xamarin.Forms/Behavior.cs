// Stand-in for Xamarin.Forms' behaviours: a behaviour added to an element's Behaviors is attached to it
// (OnAttachedTo) and detached on removal (OnDetachingFrom).
using System;

namespace Xamarin.Forms
{
	public abstract class Behavior : BindableObject
	{
		protected Behavior(Type associatedType)
		{
			AssociatedType = associatedType;
		}

		protected Type AssociatedType { get; }

		internal void AttachTo(BindableObject bindable)
		{
			// A null bindable fails this type check and throws InvalidOperationException here,
			// whereas Xamarin.Forms rejects null with an ArgumentNullException before checking the
			// type.
			if (!AssociatedType.IsInstanceOfType(bindable))
				throw new InvalidOperationException("bindable not an instance of AssociatedType");
			OnAttachedTo(bindable);
		}

		internal void DetachFrom(BindableObject bindable)
		{
			OnDetachingFrom(bindable);
		}

		protected virtual void OnAttachedTo(BindableObject bindable)
		{
		}

		protected virtual void OnDetachingFrom(BindableObject bindable)
		{
		}
	}

	public abstract class Behavior<T> : Behavior where T : BindableObject
	{
		protected Behavior() : base(typeof(T))
		{
		}

		protected override void OnAttachedTo(BindableObject bindable)
		{
			base.OnAttachedTo(bindable);
			OnAttachedTo((T)bindable);
		}

		protected override void OnDetachingFrom(BindableObject bindable)
		{
			OnDetachingFrom((T)bindable);
			base.OnDetachingFrom(bindable);
		}

		protected virtual void OnAttachedTo(T bindable)
		{
		}

		protected virtual void OnDetachingFrom(T bindable)
		{
		}
	}
}
