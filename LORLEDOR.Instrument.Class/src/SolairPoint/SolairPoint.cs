/*
 * Decides whether a driver's device is one of the listed product/model pairs by reading its
 * "Product Name" and "Model Name" settings, giving Preferred on a match and None otherwise.
 */
using LORLEDOR.Core;
using LORLEDOR.Instrument.Driver;
using System.Collections.Generic;
using System.Linq;
using System;
namespace LORLEDOR.Instrument.Class.SolairPoint {

	public class SolairPoint : ModbusPoint {
		protected override CompatibilityMatch CompatibilityLevel => CompatibilityMatch.Preferred;

		// Used to check compatibility. Each supported Model is a key/value pair
		private static IList<KeyValuePair<string, string>> supportedProductModels = new List<KeyValuePair<string, string>> {
			new KeyValuePair<string,string>("APC","SOLAIR"),
			new KeyValuePair<string,string>("APC","BOULDER")
		};

		public override IList<KeyValuePair<string, string>> SupportedProductModels => supportedProductModels;

		// Function to test compatibility.
		public override CompatibilityMatch GetDeviceCompatibility(IDriver driver) {
			CompatibilityMatch ret = CompatibilityMatch.None;

			// Any exception from reading or matching is swallowed, so the result stays None.
			try {
				ISetting productSetting = driver.Read("Product Name");
				ISetting modelSetting = driver.Read("Model Name");

				if (productSetting == null || modelSetting == null) {
					return ret;
				}

				string productName = productSetting.Data as string;
				// Data that is not a string becomes null here, which yields None below.
				string modelName = modelSetting.Data as string;

				if (productName == null || modelName == null) {
					return ret;
				}

				// Names are trimmed and uppercased before a substring test, so " apc smart "
				// matches key "APC".
				bool productFound = SupportedProductModels.Any(pm => productName.Trim().ToUpper().Contains(pm.Key));
				// Product and model are each matched against any pair independently, not against
				// the same pair.
				bool modelFound = SupportedProductModels.Any(pm => modelName.Trim().ToUpper().Contains(pm.Value));

				// Both of these conditions must be true
				if (productFound && modelFound) {
					ret = CompatibilityMatch.Preferred;
				}

			} catch (Exception) {
			}

			return ret;
		}
	}
}
