/*
 * Builds a Bike from a bike ID and either its default paint job or a given paint job ID; both
 * public overloads return null when either looked-up config has an empty ID.
 */
using UnityEngine;

public static class BikesFactory 
{
	public static Bike Create(string bikeId)
	{
		BikeConfig bikeConfig = Database.BikesDB.GetBikeConfig(bikeId);
		PaintJobConfig paintJobConfig = Database.PaintJobsDB.GetPaintJobConfig(bikeConfig.DefaultPaintJobID);

		return Create (bikeConfig, paintJobConfig);
	}
	
	public static Bike Create(string bikeId, string paintJobId)
	{
		BikeConfig bikeConfig = Database.BikesDB.GetBikeConfig(bikeId);
		PaintJobConfig paintJobConfig = Database.PaintJobsDB.GetPaintJobConfig(paintJobId);
		
		return Create (bikeConfig, paintJobConfig);
	}

	private static Bike Create(BikeConfig bc, PaintJobConfig pjc)
	{
		// We want to make sure to have a valid bike and a paintjob
		if ( bc.BikeID != string.Empty && pjc.PaintJobID != string.Empty)
		{
			return new Bike (bc, pjc);
		} 
		return null;		
	}
	
}
