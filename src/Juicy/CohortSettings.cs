/*
 * Defines serializable typed cohort settings, each pairing a name with a value of one type, plus
 * an empty CohortSettings type and a ProductSummary record of purchase details. Each typed setting
 * has a parameterless constructor, so it can be created before its fields are filled, and a copy
 * constructor. All of them except the Color one also take a name and a value directly.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;


namespace Juicy
{
    #region CohortSettings
    [Serializable]
    public class CohortSetting_String : CohortSetting<string> {
        public CohortSetting_String() {
        }
        public CohortSetting_String(string name, string value) {
            this.name = name; this.value = value;
        }
        public CohortSetting_String(CohortSetting_String setting) {
            // A shallow copy: the string value can be shared without risk because strings cannot
            // be changed.
            this.name = setting.name; this.value = setting.value;
        }
    }

    [Serializable]
    public class CohortSetting_Float : CohortSetting<float> {
        public CohortSetting_Float() {
        }
        public CohortSetting_Float(string name, float value) {
            this.name = name; this.value = value;
        }
        public CohortSetting_Float(CohortSetting_Float setting) {
            this.name = setting.name; this.value = setting.value;
        }
    }

    [Serializable]
    public class CohortSettings {

    }

    [Serializable]
    public class CohortSetting_Int : CohortSetting<int> {
        public CohortSetting_Int() {
        }
        public CohortSetting_Int(string name, int value) {
            this.name = name; this.value = value;
        }
        public CohortSetting_Int(CohortSetting_Int setting) {
            this.name = setting.name; this.value = setting.value;
        }
    }

    [Serializable]
    public class CohortSetting_Bool : CohortSetting<bool> {
        public CohortSetting_Bool() {
        }
        public CohortSetting_Bool(string name, bool value) {
            this.name = name; this.value = value;
        }
        public CohortSetting_Bool(CohortSetting_Bool setting) {
            this.name = setting.name; this.value = setting.value;
        }
    }

    [Serializable]
    public class CohortSetting_Color : CohortSetting<Color> {
        public CohortSetting_Color() {
        }
        /// <summary>
        /// Color is a struct, so the copy gets its own value. This type has only the default and
        /// copy constructors, with no name and value form.
        /// </summary>
        public CohortSetting_Color(CohortSetting_Color setting) {
            this.name = setting.name; this.value = setting.value;
        }
    }
    #endregion CohortSettings


    [Serializable]
    public class ProductSummary
    {
        public string productId;
        public ProductType productType;
        public string transactionId;
        public string localizedPriceString;
        /// <summary>
        /// The numeric price is kept as a decimal beside the display string, which avoids binary
        /// floating-point rounding on currency amounts.
        /// </summary>
        public decimal localizedPrice;
        public string receipt;
        public string isoCurrencyCode;

        public ProductSummary() {

        }
        /// <summary>
        /// Only the id is set; the other string fields stay null and localizedPrice stays 0 until
        /// they are filled in.
        /// </summary>
        public ProductSummary(string productId) {
            this.productId = productId;
        }
    }

}
