/*
 * Groups dockets under a display label for group picking. The outer type derives from
 * Java.Lang.Object, so its instances can be handed to Android APIs that take Java objects; the
 * docket entries are plain .NET objects.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace SmartSCAN.UIClasses
{
    class UIGroupPickJob : Java.Lang.Object
    {
        public string Label { get; set; }

        /// <summary>
        /// Read-only to consumers, though the property itself can be replaced as a whole.
        /// </summary>
        public IReadOnlyCollection<UIGroupPickJobDocket> Dockets { get; set; }
    }

    class UIGroupPickJobDocket
    {
        public int DocketId { get; set; }

        public string DocketNumber { get; set; }
    }
}
