using System;
using System.Collections.Generic;
using System.Linq;

namespace ASCOM.FocusLynx
{
    public class DataParser
    {
        private Dictionary<string, string> myDataDictionary = new Dictionary<string, string>();

        public DataParser(List<string> data, string splitString = null) 
        {
            //defines a default split string 
            if (splitString == null)
            {
                splitString = " = ";
            }

            //for each line in the data you want to parse...
            foreach (string dataLine in data)
            {
                if (dataLine.Contains(splitString))//if the line contains split string..
                {
                    try//make a try catch statement because an error could occur where a dictionary key (a string) is added twice, and causes a crash
                    {
                        myDataDictionary.Add(dataLine.Split(new string[] { splitString }, StringSplitOptions.None)[0], dataLine.Split(new string[] { splitString }, StringSplitOptions.None)[1]);//add the left side of the line to the key and the right side of the line to the value
                    }
                    catch //if an error occured it is an incorrect data format. throw an error
                    {
                        throw new Exception("Parsing error. Incorrect data format.");
                    }
                }
            }
        }

        public string GetDataFromKey(string key) //a function to obtain data from a key
        {
            try
            {
                if (myDataDictionary.ContainsKey(key)) //if you wish to obtain information of a key that exists
                {
                    string value;
                    myDataDictionary.TryGetValue(key, out value);
                    return value;//return the value associated with the key in the dictionary
                }
                return null; //otherwise return null
            }
            catch
            {
                //error catch
                return null;
            }
        }
    }
}
