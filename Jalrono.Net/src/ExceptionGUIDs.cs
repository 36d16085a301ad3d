/*
 * Gives each exception category a fixed GUID, kept in public static fields typed as ValueType,
 * which holds each Guid boxed. RxException exposes its own GUID as the same ValueType type through
 * GetGUID and Guid_. To test whether an exception belongs to a category, call Equals on the two
 * values rather than using ==. On ValueType, == compares the box references and is false for two
 * separate boxes holding the same Guid.
 */
using System;

namespace Jalrono.Net
{
	// --------------------------------------------------------------
	public abstract class ExceptionGUIDs
	{
		public static ValueType EmptySequence      = new Guid("b536bc3b-487b-4e85-bdc3-d5678dbb05dc");
		public static ValueType Api                = new Guid("0e6a4c9a-96dc-4664-9d24-80301bf324d3");
		public static ValueType Camera             = new Guid("4c80ae98-c69e-4ca4-98dd-cbbe295b013d");
		public static ValueType CameraCapture      = new Guid("45161168-1ec8-4cad-8ce2-3a616876cfdb");
		public static ValueType CameraInUse        = new Guid("0813fbe2-b961-4f47-9c41-55e177e80331");
		public static ValueType CameraNetInvalidIp = new Guid("6E1A40D7-5A8D-4FCC-A2F6-420AA0B725CF");
		public static ValueType CameraNetCaptureStopped = new Guid("25702B54-2040-409f-BB37-F5C032E69060");
		public static ValueType CameraNetInitialized = new Guid("6F7A26BF-88EE-4239-A164-DCB50BC45AB4");
		public static ValueType CameraNetInUse       = new Guid("E2C59514-C50D-46ee-872A-0A3B4674E6EF");
		public static ValueType CalibDBVersionTooHeight = new Guid("E239A647-7215-4311-8258-71B1DCC3F180");


		public static ValueType FileNotFound       = new Guid("dd7a34ad-ec89-41f3-a576-de607236fe2d");
		public static ValueType OutOfMemory        = new Guid("cb8afc5c-025a-47b9-8a74-d3f97d52d87a");
		public static ValueType OperationSystem    = new Guid("cfdd6afc-7fe6-45b0-9561-c34d1c15c4dc");
		public static ValueType ErrNo              = new Guid("39ef14f2-cab7-43a5-a29e-c9162abeeaef");
		public static ValueType OpenGl             = new Guid("89cdf7c7-3190-403c-9817-20188bc38d10");
		/// <summary>
		/// Guid parsing ignores the case of hex digits, so this mixed-case string parses like the
		/// others.
		/// </summary>
		public static ValueType Cuda               = new Guid("dDDf7199-FF1E-465F-BC44-502B5F23C67B");
		public static ValueType Dongle             = new Guid("D18E3E28-9D72-4003-8FFD-9F8D22235562");

		/// <summary>
		/// The class is abstract, so this public constructor can only run from a derived class; the
		/// fields themselves are static and need no instance.
		/// </summary>
		public ExceptionGUIDs()
		{
		}
	} // ExceptionGUIDs
} // Jalrono.Net
