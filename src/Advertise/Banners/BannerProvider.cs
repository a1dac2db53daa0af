/*
 * Abstract base for a banner source. Subclasses implement Initialize, Show and Hide and keep the
 * initialized, available and error flags, and they report results through three callbacks that the
 * owner must assign before Initialize.
 */
using System;
using UnityEngine;

namespace Advertise.Banners
{
	public abstract class BannerProvider : MonoBehaviour
	{
		protected bool initialized;

		public virtual bool HasAvailable	{ get { return available; } }

		public virtual bool HasInitialized	{ get { return initialized; } }

		public virtual bool HasError	{ get { return error; } }

		protected bool available;

		protected bool error;

		public System.Action<BannerProvider> onError;

		public System.Action<BannerProvider> onUnavailable;

		public System.Action<BannerProvider> onShow;

		public abstract void Initialize();

		public abstract void Show();

		public abstract void Hide();
	}
}
