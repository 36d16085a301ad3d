/*
 * STAND-IN for the GigE camera vendor's native device layer (the native half of the camera
 * driver plug-in and the device functions of Jalrono.Camera.Net): it plays the cameras listed in
 * a data file (see ../cameras.txt) as if they were reached through the named network cards.
 *
 * A camera is reachable when its card (found by MAC among this machine's cards) is present and
 * up. It takes a new IP configuration (written back to the data file when persistent), picks a
 * free address in its card's subnet when told to configure itself, and delivers frames when it
 * is open, capturing and inside its card's subnet; otherwise a capture times out.
 *
 * Errors a real driver throws as native exceptions are kept in the device (CIException) and
 * fetched with GetDeviceException.
 */
#include <arpa/inet.h>
#include <ifaddrs.h>
#include <limits.h>
#include <net/if.h>
#include <netpacket/packet.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* ---- value types as the managed side lays them out (Jalrono.Interop.Runtime30 / Core.Network) ---- */
typedef struct { uint32_t uAddress; } CRxIPv4;          /* network byte order */
typedef struct { uint32_t uMask; } CRxIPv4Subnetmask;   /* network byte order */
typedef struct { uint64_t uMAC; } CRxMAC;               /* first byte lowest */
typedef struct { char *pcData; uint64_t uLength; } CRxString;
typedef struct { int *piData; uint64_t uCount; } CRxArrayInt;
typedef struct CIException {
    char *pcMessage, *pcFile, *pcFunction;
    uint32_t uLine;
    uint8_t xGuid[16];                                  /* System.Guid memory order */
    struct CIException *pxInnerException;
} CIException;

/* status callback: what the managed server hands to connectors as IStatusCameraCallback* */
typedef void (*StatusFn)(int eSource, int eMsg, const char *pcSource, const char *pcMessage, int iValue, void *pvContext);
typedef struct { StatusFn pfnStatus; void *pvContext; } CStatusCallback;

/* enum values shared with the managed enums */
enum { SRC_CAMERA_DRIVER = 0x1001, MSG_INFO = 0x10001, MSG_ERROR = 0x10003 };   /* EStatusMsgGrp.Text (0x10000) | n */
enum { TS_UNKNOWN = -1, TS_FALSE = 0, TS_TRUE = 1 };
enum { IP_ALL_OK = 0x0001, IP_REENUMERATE = 0x0002, IP_UNKNOWN_ERROR = 0x0F00 };
enum { PT_GRAY = 1, DT_UINT8 = 1 };
enum {
    P_IS_INITIALIZED = 0x20000, P_IS_CONNECTED, P_IS_OPEN, P_IS_CAPTURING,
    P_EXPOSURE = 0x30000, P_FRAMERATE, P_GAIN = 0x40000,
    P_WIDTH = 0x50002, P_HEIGHT = 0x50003, P_HAS_IP_CONFIG = 0x130000, P_VMREG = 0x140000
};

/* GUIDs of ExceptionGUIDs (Camera, CameraNetInvalidIp, CameraNetInitialized, CameraNetInUse) */
static const char *GUID_CAMERA = "4c80ae98-c69e-4ca4-98dd-cbbe295b013d";
static const char *GUID_INVALID_IP = "6E1A40D7-5A8D-4FCC-A2F6-420AA0B725CF";
static const char *GUID_INITIALIZE = "6F7A26BF-88EE-4239-A164-DCB50BC45AB4";
static const char *GUID_IN_USE = "E2C59514-C50D-46ee-872A-0A3B4674E6EF";

/* ---- the cameras ---- */
struct GcTable;
typedef struct GcCamera {
    struct GcCamera *pNext;
    struct GcTable *pxTable;        /* the table it lives in */
    char acFile[PATH_MAX];          /* data file it came from */
    uint64_t uMac, uCardMac;
    uint32_t uIp, uMask, uGw;       /* current configuration */
    uint32_t uPIp, uPMask, uPGw;    /* persistent configuration (the data file's) */
    int iDhcp;
    void *pxHolder;                 /* device that has it initialized */
} GcCamera;

typedef struct {
    GcCamera *pxCam;
    int bInitialized, bOpen, bCapturing;
    int iVideoMode, iExposure, iGain;
    uint32_t uSequence;
    int bError;
    CIException xError;
    char acMessage[512];
} GcDevice;

typedef struct { GcDevice *pxDevice; int bOwner; } CNativeDeviceBase;

typedef struct {
    char acFile[PATH_MAX];
    int iCount;
    GcCamera *apxFound[64];
} GcConnector;

/* The cameras of all data files. Devices reach it through their camera only, so the device
 * functions work on it whichever copy of this library a caller has loaded. */
typedef struct GcTable { pthread_mutex_t xLock; GcCamera *pxCameras; } GcTable;
static GcTable g_xTable = { PTHREAD_MUTEX_INITIALIZER, NULL };

static void _Status(CStatusCallback *pxCb, int eMsg, int iValue, const char *pcFormat, ...)
{
    char acText[512];
    va_list xArgs;
    if (pxCb == NULL || pxCb->pfnStatus == NULL)
        return;
    va_start(xArgs, pcFormat);
    vsnprintf(acText, sizeof(acText), pcFormat, xArgs);
    va_end(xArgs);
    pxCb->pfnStatus(SRC_CAMERA_DRIVER, eMsg, "GigE camera", acText, iValue, pxCb->pvContext);
}

static void _GuidBytes(const char *pcGuid, uint8_t *pb)
{
    unsigned int a, b, c, d[8];
    sscanf(pcGuid, "%8x-%4x-%4x-%2x%2x-%2x%2x%2x%2x%2x%2x", &a, &b, &c, &d[0], &d[1], &d[2], &d[3], &d[4], &d[5], &d[6], &d[7]);
    memcpy(pb, &a, 4);
    pb[4] = b & 0xff; pb[5] = b >> 8; pb[6] = c & 0xff; pb[7] = c >> 8;
    for (int i = 0; i < 8; i++)
        pb[8 + i] = (uint8_t)d[i];
}

static void _Fail(GcDevice *pxDev, const char *pcGuid, const char *pcFunction, int iLine, const char *pcFormat, ...)
{
    va_list xArgs;
    va_start(xArgs, pcFormat);
    vsnprintf(pxDev->acMessage, sizeof(pxDev->acMessage), pcFormat, xArgs);
    va_end(xArgs);
    memset(&pxDev->xError, 0, sizeof(pxDev->xError));
    pxDev->xError.pcMessage = pxDev->acMessage;
    pxDev->xError.pcFile = (char *)__FILE__;
    pxDev->xError.pcFunction = (char *)pcFunction;
    pxDev->xError.uLine = (uint32_t)iLine;
    _GuidBytes(pcGuid, pxDev->xError.xGuid);
    pxDev->bError = 1;
}
#define FAIL(dev, guid, ...) _Fail(dev, guid, __func__, __LINE__, __VA_ARGS__)

/* ---- text forms ---- */
static int _ParseMac(const char *pc, uint64_t *puMac)
{
    unsigned int b[6];
    if (sscanf(pc, "%2x:%2x:%2x:%2x:%2x:%2x", &b[0], &b[1], &b[2], &b[3], &b[4], &b[5]) != 6 &&
        sscanf(pc, "%2x-%2x-%2x-%2x-%2x-%2x", &b[0], &b[1], &b[2], &b[3], &b[4], &b[5]) != 6)
        return 0;
    *puMac = 0;
    for (int i = 5; i >= 0; i--)
        *puMac = (*puMac << 8) | b[i];
    return 1;
}

static void _MacText(uint64_t uMac, char *pc)
{
    sprintf(pc, "%02X:%02X:%02X:%02X:%02X:%02X", (unsigned)(uMac & 0xff), (unsigned)(uMac >> 8 & 0xff), (unsigned)(uMac >> 16 & 0xff),
            (unsigned)(uMac >> 24 & 0xff), (unsigned)(uMac >> 32 & 0xff), (unsigned)(uMac >> 40 & 0xff));
}

static const char *_IpText(uint32_t uIp, char *pc)
{
    struct in_addr x = { uIp };
    return inet_ntop(AF_INET, &x, pc, 16);
}

static const char *_DhcpText(int iDhcp)
{
    return iDhcp == TS_TRUE ? "true" : iDhcp == TS_FALSE ? "false" : "unset";
}

/* ---- data file ---- */
/* Adds the file's cameras not yet known; with bPowerCycle every known one of the file restarts
 * too: with the file's configuration, held by no device. */
static void _Load(const char *pcFile, int bPowerCycle)
{
    char acLine[512], acMac[32], acIp[32], acMask[32], acGw[32], acDhcp[16], acCard[32];
    FILE *pxFile = fopen(pcFile, "r");
    if (pxFile == NULL)
        return;
    while (fgets(acLine, sizeof(acLine), pxFile) != NULL)
    {
        uint64_t uMac, uCard;
        struct in_addr xIp, xMask, xGw;
        if (acLine[0] == '#' || sscanf(acLine, "%31s %31s %31s %31s %15s %31s", acMac, acIp, acMask, acGw, acDhcp, acCard) != 6)
            continue;
        if (!_ParseMac(acMac, &uMac) || !_ParseMac(acCard, &uCard) || !inet_pton(AF_INET, acIp, &xIp) ||
            !inet_pton(AF_INET, acMask, &xMask) || !inet_pton(AF_INET, acGw, &xGw))
            continue;
        GcCamera *pxCam = g_xTable.pxCameras;
        while (pxCam != NULL && !(pxCam->uMac == uMac && strcmp(pxCam->acFile, pcFile) == 0))
            pxCam = pxCam->pNext;
        if (pxCam != NULL && !bPowerCycle)
            continue;                                   /* a running camera keeps its state */
        if (pxCam == NULL)
        {
            pxCam = calloc(1, sizeof(GcCamera));
            snprintf(pxCam->acFile, sizeof(pxCam->acFile), "%s", pcFile);
            pxCam->pxTable = &g_xTable;
            pxCam->pNext = g_xTable.pxCameras;
            g_xTable.pxCameras = pxCam;
        }
        pxCam->pxHolder = NULL;
        pxCam->uMac = uMac;
        pxCam->uCardMac = uCard;
        pxCam->uIp = pxCam->uPIp = xIp.s_addr;
        pxCam->uMask = pxCam->uPMask = xMask.s_addr;
        pxCam->uGw = pxCam->uPGw = xGw.s_addr;
        pxCam->iDhcp = strcmp(acDhcp, "true") == 0 ? TS_TRUE : strcmp(acDhcp, "false") == 0 ? TS_FALSE : TS_UNKNOWN;
    }
    fclose(pxFile);
}

/* Rewrites the camera's line of its data file with its persistent configuration. */
static int _Store(GcCamera *pxCam)
{
    char acPath[PATH_MAX + 8], acLine[512], acMac[32], acCard[32], acIp[16], acMask[16], acGw[16];
    FILE *pxIn = fopen(pxCam->acFile, "r"), *pxOut;
    if (pxIn == NULL)
        return 0;
    snprintf(acPath, sizeof(acPath), "%s.new", pxCam->acFile);
    pxOut = fopen(acPath, "w");
    if (pxOut == NULL)
    {
        fclose(pxIn);
        return 0;
    }
    while (fgets(acLine, sizeof(acLine), pxIn) != NULL)
    {
        uint64_t uMac;
        if (acLine[0] != '#' && sscanf(acLine, "%31s", acMac) == 1 && _ParseMac(acMac, &uMac) && uMac == pxCam->uMac)
        {
            _MacText(pxCam->uMac, acMac);
            _MacText(pxCam->uCardMac, acCard);
            fprintf(pxOut, "%-17s  %-15s  %-15s  %-15s  %-5s  %s\n", acMac, _IpText(pxCam->uPIp, acIp), _IpText(pxCam->uPMask, acMask),
                    _IpText(pxCam->uPGw, acGw), _DhcpText(pxCam->iDhcp), acCard);
        }
        else
            fputs(acLine, pxOut);
    }
    fclose(pxIn);
    fclose(pxOut);
    return rename(acPath, pxCam->acFile) == 0;
}

/* ---- the card a camera is reached through: this machine's card with that MAC ---- */
typedef struct { int bPresent, bUp, iCount; uint32_t auIp[8], auMask[8]; } GcCard;

static void _FindCard(uint64_t uCardMac, GcCard *pxCard)
{
    struct ifaddrs *pxList, *px;
    char acName[IF_NAMESIZE + 1] = "";
    memset(pxCard, 0, sizeof(*pxCard));
    if (getifaddrs(&pxList) != 0)
        return;
    for (px = pxList; px != NULL; px = px->ifa_next)
    {
        if (px->ifa_addr == NULL || px->ifa_addr->sa_family != AF_PACKET)
            continue;
        struct sockaddr_ll *pxLink = (struct sockaddr_ll *)px->ifa_addr;
        uint64_t uMac = 0;
        if (pxLink->sll_halen != 6)
            continue;
        for (int i = 5; i >= 0; i--)
            uMac = (uMac << 8) | pxLink->sll_addr[i];
        if (uMac == uCardMac)
        {
            snprintf(acName, sizeof(acName), "%s", px->ifa_name);
            pxCard->bPresent = 1;
            pxCard->bUp = (px->ifa_flags & IFF_UP) && (px->ifa_flags & IFF_RUNNING);
            break;
        }
    }
    for (px = pxList; pxCard->bPresent && px != NULL; px = px->ifa_next)
    {
        if (px->ifa_addr != NULL && px->ifa_addr->sa_family == AF_INET && px->ifa_netmask != NULL &&
            strcmp(px->ifa_name, acName) == 0 && pxCard->iCount < 8)
        {
            pxCard->auIp[pxCard->iCount] = ((struct sockaddr_in *)px->ifa_addr)->sin_addr.s_addr;
            pxCard->auMask[pxCard->iCount] = ((struct sockaddr_in *)px->ifa_netmask)->sin_addr.s_addr;
            pxCard->iCount++;
        }
    }
    freeifaddrs(pxList);
}

static int _InCardSubnet(GcCamera *pxCam, GcCard *pxCard)
{
    for (int i = 0; i < pxCard->iCount; i++)
    {
        uint32_t uMask = pxCard->auMask[i];
        if ((pxCam->uIp & uMask) == (pxCard->auIp[i] & uMask) && pxCam->uIp != pxCard->auIp[i] &&
            (pxCam->uIp & ~uMask) != 0 && (pxCam->uIp & ~uMask) != ~uMask)
            return 1;
    }
    return 0;
}

/* ---- the connector's side: discovery of the cameras behind present cards ---- */
GcConnector *gc_CreateConnector(const char *pcDataFile)
{
    GcConnector *pxCon = calloc(1, sizeof(GcConnector));
    if (realpath(pcDataFile, pxCon->acFile) == NULL)
        snprintf(pxCon->acFile, sizeof(pxCon->acFile), "%s", pcDataFile);
    return pxCon;
}

/* Switches every camera of the data file off and on (for tests of a fresh camera set). */
void gc_PowerCycle(const char *pcDataFile)
{
    char acFile[PATH_MAX];
    if (realpath(pcDataFile, acFile) == NULL)
        return;
    pthread_mutex_lock(&g_xTable.xLock);
    _Load(acFile, 1);
    pthread_mutex_unlock(&g_xTable.xLock);
}

int gc_DiscoverDevices(GcConnector *pxCon, CStatusCallback *pxCb)
{
    char acMac[32], acIp[16];
    pthread_mutex_lock(&g_xTable.xLock);
    _Load(pxCon->acFile, 0);
    pxCon->iCount = 0;
    for (GcCamera *pxCam = g_xTable.pxCameras; pxCam != NULL && pxCon->iCount < 64; pxCam = pxCam->pNext)
    {
        GcCard xCard;
        if (strcmp(pxCam->acFile, pxCon->acFile) != 0)
            continue;
        _FindCard(pxCam->uCardMac, &xCard);
        if (!xCard.bPresent || !xCard.bUp)
            continue;                                   /* no discovery answer through that card */
        _MacText(pxCam->uMac, acMac);
        _Status(pxCb, MSG_INFO, 2, "found camera %s at %s", acMac, _IpText(pxCam->uIp, acIp));
        pxCon->apxFound[pxCon->iCount++] = pxCam;
    }
    pthread_mutex_unlock(&g_xTable.xLock);
    return pxCon->iCount;
}

int gc_DeviceCount(GcConnector *pxCon)
{
    return pxCon->iCount;
}

GcDevice *gc_CreateNativeDeviceDriver(GcConnector *pxCon, int iCamId, CStatusCallback *pxCb)
{
    if (iCamId < 0 || iCamId >= pxCon->iCount)
    {
        _Status(pxCb, MSG_ERROR, 2, "no camera with id %d", iCamId);
        return NULL;
    }
    GcDevice *pxDev = calloc(1, sizeof(GcDevice));
    pxDev->pxCam = pxCon->apxFound[iCamId];
    pxDev->iExposure = 10000;
    return pxDev;
}

void gc_ReleaseConnector(GcConnector *pxCon)
{
    free(pxCon);
}

/* ---- CRT-like helpers Module1 declares ---- */
void *new(uint64_t uSize) { return calloc(1, uSize); }
void delete(void *pv) { free(pv); }

CRxIPv4 *ConstructIPv4(CRxIPv4 *p) { p->uAddress = 0; return p; }
CRxIPv4 *ConstructIPv4Value(CRxIPv4 *p, uint32_t u) { p->uAddress = u; return p; }
CRxIPv4Subnetmask *ConstructSubnetmask(CRxIPv4Subnetmask *p) { p->uMask = 0; return p; }
CRxMAC *ConstructMac(CRxMAC *p) { p->uMAC = 0; return p; }

CRxString *CreateString(CRxString *p) { p->pcData = calloc(1, 1); p->uLength = 0; return p; }
CRxString *CreateStringText(CRxString *p, const char *pc)
{
    p->uLength = strlen(pc);
    p->pcData = malloc(p->uLength + 1);
    memcpy(p->pcData, pc, p->uLength + 1);
    return p;
}
void FreeString(CRxString *p) { free(p->pcData); p->pcData = NULL; p->uLength = 0; }
char *GetStringBuffer(CRxString *p) { return p->pcData; }

CRxArrayInt *CreateArrayInt(CRxArrayInt *p) { p->piData = NULL; p->uCount = 0; return p; }
void FreeArrayInt(CRxArrayInt *p) { free(p->piData); p->piData = NULL; p->uCount = 0; }
int *GetArrayIntData(CRxArrayInt *p, uint64_t uIndex) { return uIndex < p->uCount ? p->piData + uIndex : NULL; }

static void _SetArray(CRxArrayInt *p, int iValue)
{
    free(p->piData);
    p->piData = malloc(sizeof(int));
    p->piData[0] = iValue;
    p->uCount = 1;
}

CStatusCallback *CreateStatusCallback(CStatusCallback *p) { p->pfnStatus = NULL; p->pvContext = NULL; return p; }

/* ---- the device ---- */
/* the lock of the table the device's camera lives in */
#define LOCK (p->pxDevice->pxCam->pxTable->xLock)

CNativeDeviceBase *AttachDeviceCallback(CNativeDeviceBase *p, GcDevice *pxDevice, uint8_t bOwner)
{
    p->pxDevice = pxDevice;
    p->bOwner = bOwner;
    return p;
}

CIException *GetDeviceException(CNativeDeviceBase *p)
{
    if (!p->pxDevice->bError)
        return NULL;
    p->pxDevice->bError = 0;
    return &p->pxDevice->xError;
}

void ReleaseDevice(CNativeDeviceBase *p)
{
    GcDevice *pxDev = p->pxDevice;
    if (pxDev == NULL)
        return;
    pthread_mutex_lock(&pxDev->pxCam->pxTable->xLock);
    if (pxDev->pxCam->pxHolder == pxDev)
        pxDev->pxCam->pxHolder = NULL;
    pthread_mutex_unlock(&pxDev->pxCam->pxTable->xLock);
    if (p->bOwner)
        free(pxDev);
    p->pxDevice = NULL;
}

int IsDeviceConnected(CNativeDeviceBase *p, int iTimeoutMs)
{
    GcCard xCard;
    (void)iTimeoutMs;
    _FindCard(p->pxDevice->pxCam->uCardMac, &xCard);
    return xCard.bPresent && xCard.bUp;
}

void InitializeDevice(CNativeDeviceBase *p)
{
    GcDevice *pxDev = p->pxDevice;
    char acMac[32];
    _MacText(pxDev->pxCam->uMac, acMac);
    pthread_mutex_lock(&LOCK);
    if (pxDev->pxCam->pxHolder != NULL && pxDev->pxCam->pxHolder != pxDev)
        FAIL(pxDev, GUID_IN_USE, "Camera %s is in use by another application", acMac);
    else if (!IsDeviceConnected(p, 0))
        FAIL(pxDev, GUID_INITIALIZE, "Camera %s does not answer: its network card is not available", acMac);
    else
    {
        pxDev->pxCam->pxHolder = pxDev;
        pxDev->bInitialized = 1;
    }
    pthread_mutex_unlock(&LOCK);
}

int IsDeviceInitialized(CNativeDeviceBase *p) { return p->pxDevice->bInitialized; }

void OpenDevice(CNativeDeviceBase *p)
{
    if (!p->pxDevice->bInitialized)
        FAIL(p->pxDevice, GUID_INITIALIZE, "Camera is not initialized");
    else
        p->pxDevice->bOpen = 1;
}

void CloseDevice(CNativeDeviceBase *p)
{
    p->pxDevice->bCapturing = 0;
    p->pxDevice->bOpen = 0;
}

void StartDeviceCapture(CNativeDeviceBase *p)
{
    if (!p->pxDevice->bOpen)
        FAIL(p->pxDevice, GUID_CAMERA, "Camera is not open");
    else
        p->pxDevice->bCapturing = 1;
}

void StopDeviceCapture(CNativeDeviceBase *p) { p->pxDevice->bCapturing = 0; }

void ResetDevice(CNativeDeviceBase *p)
{
    CloseDevice(p);
    p->pxDevice->iVideoMode = 0;
}

/* video mode 0: full sensor 1280 x 960, mode 1: binned 640 x 480; 8 bit gray */
static int _Width(GcDevice *pxDev) { return pxDev->iVideoMode == 1 ? 640 : 1280; }
static int _Height(GcDevice *pxDev) { return pxDev->iVideoMode == 1 ? 480 : 960; }

int GetPixelType(CNativeDeviceBase *p) { (void)p; return PT_GRAY; }
int GetDataType(CNativeDeviceBase *p) { (void)p; return DT_UINT8; }

void GetDeviceProperty(CNativeDeviceBase *p, int eProperty, CRxArrayInt *pxValue)
{
    GcDevice *pxDev = p->pxDevice;
    switch (eProperty)
    {
    case P_IS_INITIALIZED: _SetArray(pxValue, pxDev->bInitialized); break;
    case P_IS_CONNECTED: _SetArray(pxValue, IsDeviceConnected(p, 0)); break;
    case P_IS_OPEN: _SetArray(pxValue, pxDev->bOpen); break;
    case P_IS_CAPTURING: _SetArray(pxValue, pxDev->bCapturing); break;
    case P_EXPOSURE: _SetArray(pxValue, pxDev->iExposure); break;
    case P_GAIN: _SetArray(pxValue, pxDev->iGain); break;
    case P_WIDTH: _SetArray(pxValue, _Width(pxDev)); break;
    case P_HEIGHT: _SetArray(pxValue, _Height(pxDev)); break;
    case P_HAS_IP_CONFIG: _SetArray(pxValue, 1); break;
    case P_VMREG: _SetArray(pxValue, pxDev->iVideoMode); break;
    default: FAIL(pxDev, GUID_CAMERA, "Property 0x%X is not supported", eProperty);
    }
}

void SetDeviceProperty(CNativeDeviceBase *p, int eProperty, CRxString *pxValue)
{
    GcDevice *pxDev = p->pxDevice;
    char *pcEnd;
    long lValue = strtol(pxValue->pcData, &pcEnd, 0);
    if (pcEnd == pxValue->pcData || *pcEnd != '\0')
    {
        FAIL(pxDev, GUID_CAMERA, "Property 0x%X: '%s' is no number", eProperty, pxValue->pcData);
        return;
    }
    switch (eProperty)
    {
    case P_EXPOSURE: pxDev->iExposure = (int)lValue; break;
    case P_GAIN: pxDev->iGain = (int)lValue; break;
    case P_VMREG:
        if (lValue < 0 || lValue > 1)
            FAIL(pxDev, GUID_CAMERA, "Video mode %ld is not supported", lValue);
        else if (pxDev->bCapturing)
            FAIL(pxDev, GUID_CAMERA, "The video mode cannot change while capturing");
        else
            pxDev->iVideoMode = (int)lValue;
        break;
    default: FAIL(pxDev, GUID_CAMERA, "Property 0x%X cannot be set", eProperty);
    }
}

/* Camera side: address, mask, gateway, DHCP state, whether the current address is the persistent one, MAC. */
void GetNetworkSettings(CNativeDeviceBase *p, CRxIPv4 *pxIp, CRxIPv4Subnetmask *pxMask, CRxIPv4 *pxGw, int *peDhcp, int *pePersistent, CRxMAC *pxMac)
{
    GcCamera *pxCam = p->pxDevice->pxCam;
    pthread_mutex_lock(&LOCK);
    pxIp->uAddress = pxCam->uIp;
    pxMask->uMask = pxCam->uMask;
    pxGw->uAddress = pxCam->uGw;
    *peDhcp = pxCam->iDhcp;
    *pePersistent = (pxCam->uIp == pxCam->uPIp && pxCam->uMask == pxCam->uPMask && pxCam->uGw == pxCam->uPGw) ? TS_TRUE : TS_FALSE;
    pxMac->uMAC = pxCam->uMac;
    pthread_mutex_unlock(&LOCK);
}

/* Card side: the card's first IPv4 address and mask (0 when it has none) and its MAC. */
void GetAdapterNetworkSettings(CNativeDeviceBase *p, CRxIPv4 *pxIp, CRxIPv4Subnetmask *pxMask, CRxMAC *pxMac)
{
    GcCard xCard;
    _FindCard(p->pxDevice->pxCam->uCardMac, &xCard);
    pxIp->uAddress = xCard.iCount > 0 ? xCard.auIp[0] : 0;
    pxMask->uMask = xCard.iCount > 0 ? xCard.auMask[0] : 0;
    pxMac->uMAC = p->pxDevice->pxCam->uCardMac;
}

static int _CheckWritable(CNativeDeviceBase *p)
{
    GcDevice *pxDev = p->pxDevice;
    if (pxDev->pxCam->pxHolder != NULL && pxDev->pxCam->pxHolder != pxDev)
    {
        FAIL(pxDev, GUID_IN_USE, "The camera is in use by another application");
        return 0;
    }
    if (!IsDeviceConnected(p, 0))
    {
        FAIL(pxDev, GUID_INITIALIZE, "The camera does not answer: its network card is not available");
        return 0;
    }
    return 1;
}

int SetIpConfigurationValues(CNativeDeviceBase *p, CRxIPv4 *pxIp, CRxIPv4Subnetmask *pxMask, CRxIPv4 *pxGw, uint8_t bPersistent)
{
    GcDevice *pxDev = p->pxDevice;
    GcCamera *pxCam = pxDev->pxCam;
    uint32_t uIp = pxIp->uAddress, uMask = pxMask->uMask, uGw = pxGw->uAddress;
    uint32_t uHostMask = ntohl(uMask);
    int iResult = IP_UNKNOWN_ERROR;
    pthread_mutex_lock(&LOCK);
    if (uHostMask == 0 || (~uHostMask & (~uHostMask + 1)) != 0)
        FAIL(pxDev, GUID_INVALID_IP, "Invalid subnet mask");
    else if ((uIp & ~uMask) == 0 || (uIp & ~uMask) == ~uMask)
        FAIL(pxDev, GUID_INVALID_IP, "Invalid IP address for the subnet mask");
    else if (uGw != 0 && ((uGw & uMask) != (uIp & uMask) || uGw == uIp))
        FAIL(pxDev, GUID_INVALID_IP, "The gateway is not in the camera's subnet");
    else if (_CheckWritable(p))
    {
        pxCam->uIp = uIp;
        pxCam->uMask = uMask;
        pxCam->uGw = uGw;
        iResult = IP_ALL_OK;
        if (bPersistent)
        {
            pxCam->uPIp = uIp;
            pxCam->uPMask = uMask;
            pxCam->uPGw = uGw;
            if (!_Store(pxCam))
            {
                FAIL(pxDev, GUID_CAMERA, "The persistent IP configuration could not be stored");
                iResult = IP_UNKNOWN_ERROR;
            }
        }
        if (iResult == IP_ALL_OK && pxDev->bOpen)
            iResult = IP_REENUMERATE;               /* the open connection used the old address */
    }
    pthread_mutex_unlock(&LOCK);
    return iResult;
}

/* Without an address: the camera takes the first free address of its card's subnet. */
int SetIpConfiguration(CNativeDeviceBase *p)
{
    GcDevice *pxDev = p->pxDevice;
    GcCamera *pxCam = pxDev->pxCam;
    GcCard xCard;
    int iResult = IP_UNKNOWN_ERROR;
    pthread_mutex_lock(&LOCK);
    _FindCard(pxCam->uCardMac, &xCard);
    if (!_CheckWritable(p))
        ;
    else if (xCard.iCount == 0)
        FAIL(pxDev, GUID_INVALID_IP, "The camera's network card has no IPv4 address");
    else
    {
        uint32_t uMask = ntohl(xCard.auMask[0]), uNet = ntohl(xCard.auIp[0]) & uMask, uHosts = ~uMask;
        for (uint32_t uHost = 1; uHost < uHosts && iResult != IP_ALL_OK; uHost++)
        {
            uint32_t uIp = htonl(uNet | uHost);
            int bFree = uIp != xCard.auIp[0];
            for (GcCamera *px = pxCam->pxTable->pxCameras; px != NULL && bFree; px = px->pNext)
                bFree = px == pxCam || px->uIp != uIp;
            if (bFree)
            {
                pxCam->uIp = uIp;
                pxCam->uMask = xCard.auMask[0];
                pxCam->uGw = 0;
                iResult = IP_ALL_OK;
            }
        }
        if (iResult != IP_ALL_OK)
            FAIL(pxDev, GUID_INVALID_IP, "No free address in the card's subnet");
        else if (pxDev->bOpen)
            iResult = IP_REENUMERATE;
    }
    pthread_mutex_unlock(&LOCK);
    return iResult;
}

/* One frame into the caller's buffer (iWidth x iHeight x iBytesPerPixel) with the sensor
 * temperature at its capture (the sensor warms while capturing; status 0: in range); 0 on time-out. */
int DoCapture(CNativeDeviceBase *p, uint8_t *pbData, int iWidth, int iHeight, int iBytesPerPixel, double *pdTemperature, uint32_t *puTemperatureStatus)
{
    GcDevice *pxDev = p->pxDevice;
    GcCard xCard;
    int bDelivers;
    pthread_mutex_lock(&LOCK);
    _FindCard(pxDev->pxCam->uCardMac, &xCard);
    bDelivers = pxDev->bOpen && pxDev->bCapturing && xCard.bPresent && xCard.bUp && _InCardSubnet(pxDev->pxCam, &xCard);
    pthread_mutex_unlock(&LOCK);
    if (!bDelivers || pbData == NULL)
    {
        usleep(200 * 1000);                         /* the frame time-out */
        return 0;
    }
    pxDev->uSequence++;
    for (int y = 0; y < iHeight; y++)
        for (int x = 0; x < iWidth * iBytesPerPixel; x++)
            pbData[(size_t)y * iWidth * iBytesPerPixel + x] = (uint8_t)(x / iBytesPerPixel + y + pxDev->uSequence);
    *pdTemperature = 45.0 - 750.0 / (50.0 + pxDev->uSequence);
    *puTemperatureStatus = *pdTemperature > 60.0 ? 1 : 0;
    return 1;
}
