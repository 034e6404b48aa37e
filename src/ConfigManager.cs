/*
 * Returns one CSVReader per type name. It builds the reader once by invoking that type's static
 * Instance method through reflection, then caches it in csvCache for later calls.
 */
using UnityEngine;
using System;
using System.Collections;

public class ConfigManager 
{
	static public CSVReader GetCsvData(string csvfile)
	{
		CSVReader obj = csvCache[csvfile] as CSVReader;
		 if(obj==null){
			Type singleInstanceType = Type.GetType(csvfile);
			obj = ( singleInstanceType.GetMethod("Instance").Invoke(singleInstanceType, null)) as CSVReader;
            csvCache.Add(csvfile, obj); 
		 }
		return obj;
	}

	static private Hashtable csvCache = new Hashtable();
}
