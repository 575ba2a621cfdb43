/*
 * Groups fixed uint constants by kind into four nested classes: events, game parameters, banks and
 * busses. Each value is a public static field that callers read by name. The fields are neither
 * readonly nor const, so any code can reassign them at run time, and callers read the current
 * value on each use.
 */
using UnityEngine;

public class AK 
{
	public class EVENTS
	{
		public static uint PLAY_AMBIENCECONTAINER = 2482649811;
		public static uint PLAY_BLUEORGREENSPHERECONTAINER = 2886596926;
		public static uint PLAY_BLUESPHEREUPSTAIRSCONTAINER = 2398866221;
		public static uint PLAY_BOILERHUMCONTAINER = 2163115290;
		public static uint PLAY_BOILERROOMREDLIGHTCONTAINER = 1690364640;
		public static uint PLAY_CREAKINGCHAIRCONTAINER = 3160799478;
		public static uint PLAY_GHOSTLIGHTCONTAINER = 161215862;
		public static uint PLAY_JERRYVOICECONTAINER = 3184488925;
		public static uint PLAY_MAINSAWCONTAINER = 1039096661;
		public static uint PLAY_POWERGENERATORCONTAINER = 915071753;
		public static uint PLAY_REDSPHERECONTAINER = 4092510461;
		public static uint PLAY_ROOMTONEERRIECONTAINER = 1511840579;
		public static uint PLAY_YELLOWANDPURPLECONTAINER = 3402071632;
		/// <summary>
		/// This is the only STOP_ entry in EVENTS, and by name it pairs with PLAY_MAINSAWCONTAINER.
		/// </summary>
		public static uint STOP_MAINSAWCONTAINER = 2816706147;
	}

	public class GAME_PARAMETERS
	{
		public static uint SS_AIR_FEAR = 1351367891;
		public static uint SS_AIR_FREEFALL = 3002758120;
		public static uint SS_AIR_FURY = 1029930033;
		public static uint SS_AIR_MONTH = 2648548617;
		public static uint SS_AIR_PRESENCE = 3847924954;
		public static uint SS_AIR_RPM = 822163944;
		public static uint SS_AIR_SIZE = 3074696722;
		public static uint SS_AIR_STORM = 3715662592;
		public static uint SS_AIR_TIMEOFDAY = 3203397129;
		public static uint SS_AIR_TURBULENCE = 4160247818;
	}

	public class BANKS
	{
		/// <summary>
		/// The values in every class are opaque numbers passed along as given; nothing here derives
		/// or checks them.
		/// </summary>
		public static uint INIT = 1355168291;
		public static uint NEW_SOUNDBANK = 4072029455;
	}

    public class BUSSES
    {
		public static uint AMBIENCE = 85412153;
		public static uint BINAURALPOSITIONED = 2153714413;
		public static uint MASTER_AUDIO_BUS = 3803692087;
		public static uint MASTER_SECONDARY_BUS = 805203703;
		public static uint REGULARPOSITIONED = 2193678677;
    }
}
