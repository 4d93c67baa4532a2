/*
 * Shows a bound list in a linear layout. Its adapter is made from a type name given in the view's
 * XML attributes or, failing that, is a default custom adapter that uses the item template from
 * the same attributes. When one custom adapter replaces another, the Adapter property carries over
 * the item commands, visibility and kebab-action callback. The command properties below forward to
 * whichever adapter is current, so bindings can target the view rather than the adapter.
 */
using System;
using System.Collections;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Cirrious.CrossCore.Droid.Platform;
using Cirrious.MvvmCross.Binding.Attributes;
using Cirrious.MvvmCross.Binding.Droid.Views;
using GarvaTo.Droid;
using GarvaTo.Features.Utilities.Logging;

namespace Cirrious.MvvmCross.Droid.Support.RecyclerView
{
	[Register("cirrious.mvvmcross.droid.support.recyclerview.MvxCustomRecyclerView")]
	public class MvxCustomRecyclerView : MvxRecyclerView
	{
			/// <summary>
			/// Used by the Android runtime to wrap an existing Java object; no layout manager or
			/// adapter is set here.
			/// </summary>
			protected MvxCustomRecyclerView (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			public MvxCustomRecyclerView(Context context, IAttributeSet attrs)
				: this(context, attrs, 0, null)
			{
			}

            public MvxCustomRecyclerView(Context context, IAttributeSet attrs, int defStyle)
				: this(context, attrs, defStyle, null)
			{
			}

			public MvxCustomRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxCustomRecyclerAdapter adapter)
				: base(context, attrs, defStyle, adapter)
			{
				var layoutManager = new LinearLayoutManager(context);

				SetLayoutManager(layoutManager);

				var styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.MvxCustomRecyclerView);

				// Index 0 of the styleable holds a type name resolvable by Type.GetType; a missing
				// or empty value skips the reflection path.
				var value = styledAttributes.GetString(0);

				if (!string.IsNullOrEmpty(value))
				{
					// An unknown name makes Type.GetType return null so CreateInstance throws, and
					// a type that is not MvxCustomRecyclerAdapter fails the cast; either way the
					// error is logged and construction continues.
					try
					{
						Adapter = (MvxCustomRecyclerAdapter)Activator.CreateInstance (Type.GetType (value));
					}
					catch (Exception ex) 
					{
						Logger.Error (this, "Exception when attempting to use type '{0}' as adapter: {1}", value, ex);
					}
				}

				// Reached whether or not the reflection succeeded, because the exception is caught
				// above.
				styledAttributes.Recycle();

				// Gives the view a working adapter when no adapter type was named or it could not
				// be created.
				if (Adapter == null) 
				{
					Adapter = new MvxCustomRecyclerAdapter();

					int itemTemplateId = MvxAttributeHelpers.ReadListItemTemplateId(context, attrs);

                    Adapter.ItemTemplateId = itemTemplateId;
				}
			}

			public new IMvxCustomRecyclerAdapter Adapter
			{
				get { return GetAdapter () as IMvxCustomRecyclerAdapter; }
				set
				{
					// Captured before base.Adapter is assigned, so the old adapter's state can
					// still be copied.
					var previousCustomAdapter = Adapter;

					base.Adapter = value;
					var newCustomAdapter = value;

					// Assigning the same instance again does nothing more.
					if (ReferenceEquals (newCustomAdapter, previousCustomAdapter)) 
					{
						return;
					}

					// Only when one custom adapter replaces another are commands and settings
					// copied, so earlier bindings keep working; passing false to SwapAdapter means
					// existing item views are not removed and recycled first.
					if (newCustomAdapter != null && previousCustomAdapter != null) 
					{
						newCustomAdapter.ItemContextCommand = previousCustomAdapter.ItemContextCommand;
						newCustomAdapter.FirstItemCommand = previousCustomAdapter.FirstItemCommand;
						newCustomAdapter.SecondItemCommand = previousCustomAdapter.SecondItemCommand;
						newCustomAdapter.ThirdItemCommand = previousCustomAdapter.ThirdItemCommand;
						newCustomAdapter.FourthItemCommand = previousCustomAdapter.FourthItemCommand;
						newCustomAdapter.ErrorItemCommand = previousCustomAdapter.ErrorItemCommand;
						newCustomAdapter.Visibility = previousCustomAdapter.Visibility;
						newCustomAdapter.ShowKebabAction = previousCustomAdapter.ShowKebabAction;

						SwapAdapter ((Android.Support.V7.Widget.RecyclerView.Adapter)newCustomAdapter, false);
					}
					else 
					{
						// Covers the first adapter and clearing to null, where there is no state
						// to carry over.
						SetAdapter ((Android.Support.V7.Widget.RecyclerView.Adapter)newCustomAdapter);
					}
				}
			}

			[MvxSetToNullAfterBinding]
			public override IEnumerable ItemsSource
			{
				// These forwarding properties dereference Adapter, so they expect the constructor
				// to have installed one.
				get { return Adapter.ItemsSource; }
				set { Adapter.ItemsSource = value; }
			}

			public ICommand FirstItemCommand
			{
				get { return Adapter.FirstItemCommand; }
				set { Adapter.FirstItemCommand = value; }
			}

			public ICommand SecondItemCommand
			{
				get { return Adapter.SecondItemCommand; }
				set { Adapter.SecondItemCommand = value; }
			}

			public ICommand ThirdItemCommand
			{
				get { return Adapter.ThirdItemCommand; }
				set { Adapter.ThirdItemCommand = value; }
			}

			public ICommand FourthItemCommand
			{
				get { return Adapter.FourthItemCommand; }
				set { Adapter.FourthItemCommand = value; }
			}

			public ICommand ErrorItemCommand
			{
				get { return Adapter.ErrorItemCommand; }
				set { Adapter.ErrorItemCommand = value; }
			}

			public ICommand ItemContextCommand
			{
				get { return Adapter.ItemContextCommand; }
				set { Adapter.ItemContextCommand = value; }
			}

			public Func<bool> ShowKebabAction
			{
				get { return Adapter.ShowKebabAction; }
				set { Adapter.ShowKebabAction = value; }
			}
		}
}
