/*
 * Wraps a params array and fetches an item by its exact runtime type, so a derived-type instance
 * does not match a base Type, and the first matching item wins.
 */
using System;

namespace BeldaTia.Dal
{
  public  class DALParameters
    {
       private object[] paramList;

       public DALParameters(params object[] list)
       {
           paramList = list;
       }
       public bool HasData(Type dataType)
       {
           // A null list, which results from passing null explicitly, reports no data.
           if (paramList == null)
           {
               return false;
           }
           foreach(var param in paramList)
           {
               if (param.GetType().Equals(dataType))
               {
                   return true;
               }
           }
           return false;
       }
        public T GetData<T>(Type dataType) where T : class
        {
            foreach (var param in paramList)
            {
                if (param.GetType().Equals(dataType))
                {
                    return param as T;
                }
            }
            return null;
        }

        /// <summary>
        /// With no match this falls back to the first item, so the list must not be empty; text
        /// that TryParse rejects leaves default(TEnum), while a boxed 2 parses to the member with
        /// value 2.
        /// </summary>
        public TEnum GetEnumData<TEnum>(Type dataType) where TEnum : struct
        {
            object param = paramList[0];
            foreach (var arg in paramList)
            {
                if (arg.GetType().Equals(dataType))
                {
                    param = arg;
                    break;
                }
            }

            TEnum value;
            Enum.TryParse<TEnum>(param.ToString(), out value);
            return value;
        }
        public TValue GetValueData<TValue>(Type dataType) where TValue : struct
        {
            object param = paramList[0];
            foreach (var arg in paramList)
            {
                if (arg.GetType().Equals(dataType))
                {
                    param = arg;
                    break;
                }
            }
            
            // Unboxing needs the exact value type, or it throws InvalidCastException.
            return (TValue)param;
        }
    }

}
