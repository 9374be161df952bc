/*
 * An AppCompat screen that places a ViewPager under a TabLayout, so the tabs and the swipeable
 * pages stay in step. TabPagerAdapter reports two pages titled "Scanning" and "Items" and gets its
 * pages from the support FragmentManager passed in by the activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Util;
using Android.Widget;
using Java.Lang;
using VELVATRO.DTO.SmartSCAN;
using String = Java.Lang.String;

using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;
using FragmentPagerAdapter = Android.Support.V4.App.FragmentPagerAdapter;
using Toolbar = Android.Widget.Toolbar;

namespace SmartSCAN
{
    [Activity(Label = "TabLayoutActivity", Theme = "@style/ActivityTheme")]
    public class TabLayoutActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_tablayout);

            var viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
            // The adapter is attached before SetupWithViewPager, because the tab titles are read
            // from the adapter.
            viewPager.Adapter = new TabPagerAdapter(SupportFragmentManager);

            var tabLayout = FindViewById<Android.Support.Design.Widget.TabLayout>(Resource.Id.sliding_tabs);
            tabLayout.SetupWithViewPager(viewPager);
        }
    }

    #region TabPagerAdapter

    public class TabPagerAdapter : FragmentPagerAdapter
    {
        public TabPagerAdapter(FragmentManager fragmentManager)
            : base(fragmentManager)
        {
        }

        public override int Count
        {
            // Fixed at two pages, matching the two titled cases in GetPageTitleFormatted.
            get { return 2; }
        }

        public override Fragment GetItem(int position)
        {
            return null;
        }

        /// <summary>
        /// Positions 0 and 1 return Java strings; any other position falls back to the base
        /// implementation.
        /// </summary>
        public override ICharSequence GetPageTitleFormatted(int position)
        {
            switch (position)
            {
                case 0:
                    return new String("Scanning");
                case 1:
                    return new String("Items");
            }

            return base.GetPageTitleFormatted(position);
        }
    }

    #endregion
}
