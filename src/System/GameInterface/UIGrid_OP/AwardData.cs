/*
 * Holds copper, silver and gold award pairs, each an id and a coin value kept as strings, parsed
 * from one config string and read through a lazily created shared instance.
 */
using UnityEngine;

public class AwardData {
    static AwardData mInstance;
	
	private string copperID;
	
	private string copperCoin;
	
	private string silverID;
	
	private string silverCoin;
	
	private string goldID;
	
	private string goldCoin;
	
	public AwardData(){
		
	}
	
	public static AwardData Instance {
		get{
			if(mInstance == null){
				mInstance = new AwardData();
			}
			return mInstance;
		}
	}
	
	/// <summary>
	/// Expects three ';'-separated groups of "id,coin", such as "a,1;b,2;c,3"; fewer groups or a
	/// group without a comma throws IndexOutOfRangeException, and anything past the first three
	/// groups is ignored.
	/// </summary>
	public void SetData( string mValue ){
		string[] mStrings = null;
		mStrings = mValue.Split(';');
		
		if( mStrings != null ){
			string[] mCopper = null;
			mCopper = mStrings[0].Split(',');
			
			if( mCopper != null ){
				copperID = mCopper[0];
				copperCoin = mCopper[1];
			}
			
			mCopper = null;
			mCopper = mStrings[1].Split(',');
			
			if( mCopper != null ){
				silverID = mCopper[0];
				silverCoin = mCopper[1];
			}
			
			mCopper = null;
			mCopper = mStrings[2].Split(',');
			
			if( mCopper != null ){
				goldID = mCopper[0];
				goldCoin = mCopper[1];
			}
		}
	}
	
	public string GetCopperID(){
		return copperID;
	}
	
	public string GetCopperCoin(){
		return copperCoin;
	}
	
	public string GetSilverID(){
		return silverID;
	}
	
	public string GetSilverCoin(){
		return silverCoin;
	}
	
	public string GetGoldID(){
		return goldID;
	}
	
	public string GetGoldCoin(){
		return goldCoin;
	}
}
