/*
 * Wraps Unity's SystemInfo as instance properties so that device and graphics details can be
 * serialized as one object. Each getter reads SystemInfo at the moment it is accessed and stores
 * nothing. UserActionLogger's Session.info returns a fresh Info, and JsonConvert reads every
 * public getter when the session is written, so the values are taken at save time.
 */
using UnityEngine;

namespace ActionLogger
{
	/// <summary>
	/// Has no fields, so two instances give the same values on the same machine, and making one per
	/// serialization costs only the property reads.
	/// </summary>
	public class Info {
		public Info() {
		}

		public string deviceModel {
			get { return SystemInfo.deviceModel; }
		}

		public string deviceName {
			get { return SystemInfo.deviceName; }
		}

		/// <summary>
		/// By default Json.NET writes enum values such as this one and npotSupport as their integer
		/// values.
		/// </summary>
		public DeviceType deviceType {
			get { return SystemInfo.deviceType; }
		}

		public string deviceUniqueIdentifier {
			get { return SystemInfo.deviceUniqueIdentifier; }
		}

		public int graphicsDeviceID {
			get { return SystemInfo.graphicsDeviceID; }
		}

		public string graphicsDeviceName {
			get { return SystemInfo.graphicsDeviceName; }
		}

		public string graphicsDeviceVendor {
			get { return SystemInfo.graphicsDeviceVendor; }
		}

		public int graphicsDeviceVendorID {
			get { return SystemInfo.graphicsDeviceVendorID; }
		}

		public string graphicsDeviceVersion {
			get { return SystemInfo.graphicsDeviceVersion; }
		}

		/// <summary>
		/// Unity reports this value and systemMemorySize in megabytes.
		/// </summary>
		public int graphicsMemorySize {
			get { return SystemInfo.graphicsMemorySize; }
		}

		public int graphicsShaderLevel {
			get { return SystemInfo.graphicsShaderLevel; }
		}

		public NPOTSupport npotSupport {
			get { return SystemInfo.npotSupport; }
		}

		public string operatingSystem {
			get { return SystemInfo.operatingSystem; }
		}

		public int processorCount {
			get { return SystemInfo.processorCount; }
		}

		public string processorType {
			get { return SystemInfo.processorType; }
		}

		public int supportedRenderTargetCount {
			get { return SystemInfo.supportedRenderTargetCount; }
		}

		public bool supports3DTextures {
			get { return SystemInfo.supports3DTextures; }
		}

		public bool supportsAccelerometer {
			get { return SystemInfo.supportsAccelerometer; }
		}

		public bool supportsComputeShaders {
			get { return SystemInfo.supportsComputeShaders; }
		}

		public bool supportsGyroscope {
			get { return SystemInfo.supportsGyroscope; }
		}

		public bool supportsImageEffects {
			get { return SystemInfo.supportsImageEffects; }
		}

		public bool supportsInstancing {
			get { return SystemInfo.supportsInstancing; }
		}

		public bool supportsLocationService {
			get { return SystemInfo.supportsLocationService; }
		}

		public bool supportsRenderTextures {
			get { return SystemInfo.supportsRenderTextures; }
		}

		public bool supportsRenderToCubemap {
			get { return SystemInfo.supportsRenderToCubemap; }
		}

		public bool supportsShadows {
			get { return SystemInfo.supportsShadows; }
		}

		public bool supportsSparseTextures {
			get { return SystemInfo.supportsSparseTextures; }
		}

		/// <summary>
		/// Unlike its neighbours this returns an int rather than a bool, because Unity's
		/// SystemInfo.supportsStencil is an int.
		/// </summary>
		public int supportsStencil {
			get { return SystemInfo.supportsStencil; }
		}

		public bool supportsVibration {
			get { return SystemInfo.supportsVibration; }
		}

		public bool supportsVertexPrograms {
			get { return SystemInfo.supportsVertexPrograms; }
		}

		public int systemMemorySize {
			get { return SystemInfo.systemMemorySize; }
		}
	}
}
