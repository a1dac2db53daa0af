/*
 * Ad provider with id UnityAd whose Initialize does nothing and whose Show always throws, asking
 * for Unity Ads to be enabled in properties first.
 */
using System;
using Advertise.Provider;
using UnityEngine;

namespace Advertise.Provider
{
	public class UnityAdProvider : AdProvider
	{
		private const string ID = "UnityAd";

        public override string Id() { return ID; }

        public override void Initialize()
		{
			
		}

        public override bool Show(AdKind kind)
		{
			throw new System.Exception( "UnitAdProvider: Enable a unity ads in properties, before using that provider!" );
		}
	}
}
