/*
 * Abstract base for a full-screen ad source. Subclasses implement Initialize, Show and Id and
 * report through four callbacks that carry the provider, the ad kind and a value.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Advertise.Provider
{
	public abstract class AdProvider : MonoBehaviour
	{
		public System.Action<AdProvider, AdKind, int> onReward;

		public System.Action<AdProvider, AdKind, string> onSuccess;

		public System.Action<AdProvider, AdKind, string> onFail;

		public System.Action<AdProvider, AdKind, string> onDone;

		[SerializeField]
		protected List<AdKind> kind = new List<AdKind>();

		public abstract void Initialize();

        public abstract bool Show(AdKind kind);

        public abstract string Id();

		public bool IsKind(AdKind value)
		{
			return kind.Contains(value);
		}
	}
}
