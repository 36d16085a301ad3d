namespace Jalrono.Net
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// GUIDs for exceptions
    /// </summary>
    public abstract class ExceptionGUIDs
    {
        /// <summary>
        /// Exception type symbolizing an empty container.
        /// </summary>
        public static System.ValueType EmptySequence = new System.Guid(1189394855, 3290, 4565, 143, 6, 124, 70, 228, 0, 0, 1);

        /// <summary>
        /// Api Exceptions raised due to invalid parameters or closed applications.
        /// </summary>
        public static System.ValueType Api = new System.Guid(4232302666U, 50609, 19266, 168, 44, 34, 223, 1, 196, 117, 57);

        /// <summary>
        /// Camera Exceptions raised in context of Cameras.
        /// </summary>
        public static System.ValueType Camera = new System.Guid(4179212923U, 8997, 18015, 191, 157, 80, 159, 88, 60, 44, 138);

        /// <summary>
        /// Exceptions raised in context of Camera Capture function.
        /// </summary>
        public static System.ValueType CameraCapture = new System.Guid(3758345979U, 37624, 19422, 145, 146, 215, 1, 81, 237, 235, 129);

        /// <summary>
        /// Exceptions raised due to a Camera-Object was still in use.
        /// </summary>
        public static System.ValueType CameraInUse = new System.Guid(3976990661U, 17273, 17662, 178, 180, 8, 188, 103, 198, 138, 224);

        /// <summary>
        /// Exceptions raised if capture cannot be started on net camera due to invalid IP.
        /// </summary>
        public static System.ValueType CameraNetInvalidIp = new System.Guid(1163265097, 7470, 4811, 165, 153, 168, 218, 216, 173, 103, 208);

        /// <summary>
        /// Exceptions raised if capture cannot be stopped on NetCamera.
        /// </summary>
        public static System.ValueType CameraNetCaptureStopped = new System.Guid(1146482436, 27737, 5114, 179, 201, 153, 18, 205, 188, 188, 1);

        /// <summary>
        /// Exceptions raised on NetCamera if a new process or whatever is using the specified is used by another net camera instance.
        /// </summary>
        public static System.ValueType CameraNetInitialized = new System.Guid(0xEEE91C98, 0x2FE5, 0x10CC, 0x8C, 0x74, 0x5C, 0xF4, 0x76, 0x3B, 0x3E, 0x49);

        /// <summary>
        /// Exceptions raised due to a Camera-Object was still in use.
        /// </summary>
        public static System.ValueType CameraNetInUse = new System.Guid(3722859043U, 372, 4336, 185, 144, 88, 51, 180, 240, 218, 138);

        /// <summary>
        /// Exceptions raised due to a missmatch between Calib-Structure-versions.
        /// </summary>
        public static System.ValueType CalibDBVersionTooHeight = new System.Guid(3587765862U, 23893, 18063, 157, 52, 48, 228, 115, 82, 12, 56);

        /// <summary>
        /// Exception raised due to a missing file.
        /// </summary>
        public static System.ValueType FileNotFound = new System.Guid(2272103675U, 48351, 19331, 150, 70, 67, 243, 110, 193, 49, 131);

        /// <summary>
        /// Exceptions raised due to being out of memory resources.
        /// </summary>
        public static System.ValueType OutOfMemory = new System.Guid(3889730872U, 1412, 4559, 186, 14, 210, 157, 145, 161, 231, 112);

        /// <summary>
        /// Exceptions raised due to inappropriate os calls.
        /// </summary>
        public static System.ValueType OperationSystem = new System.Guid(2284686299U, 33655, 4644, 137, 99, 248, 37, 82, 112, 186, 94);

        /// <summary>
        /// Exceptions raised due to calling an os function.
        /// </summary>
        public static System.ValueType ErrNo = new System.Guid(2167245574U, 55831, 19530, 172, 250, 47, 234, 213, 151, 137, 106);

        /// <summary>
        /// Exceptions raised due to calling an opengl function.
        /// </summary>
        public static System.ValueType OpenGl = new System.Guid(0x7B057952, 0x5BE9, 0x12AC, 0xA1, 0x47, 0x43, 0xE8, 0x8A, 0xCE, 0xCA, 0x24);

        /// <summary>
        /// Exceptions raised due to calling a cuda function.
        /// </summary>
        public static System.ValueType Cuda = new System.Guid(0x8C7E3865, 0x6384, 0x16A6, 0x83, 0xED, 0x58, 0xF9, 0xCF, 0xF2, 0xC9, 0x93);

        /// <summary>
        /// Exceptions raised in context of the dongle.
        /// </summary>
        public static System.ValueType Dongle = new System.Guid(1164992529, 2814, 20020, 0xA6, 0x83, 0x58, 0xF9, 0xCF, 0xF2, 0xC9, 0x93);

        public ExceptionGUIDs()
        {
        }
    }
}
