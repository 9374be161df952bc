/*
 * Groups replenishment jobs under one movement date. Deriving from Java.Lang.Object lets instances
 * be passed to Android APIs that take Java objects.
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
    public class UIReplenishmentJobsByMovementDate : Java.Lang.Object
    {
        public DateTime MovementDate { get; set; }

        public List<UIReplenishmentJob> ReplenishmentJobs { get; set; }
    }
}
