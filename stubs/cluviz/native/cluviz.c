/* Stand-in for the native CLUViz visualisation engine that CLUViz.Net hosts through
 * CLUViz.Net.NativeMethods. It is not a renderer: it keeps the engine's running state, its views
 * (position, size, key state, mouse state, a pan offset), the script each view loads at start with
 * the script's text output, and the vertex buffers view tools write into. Mouse events are turned
 * into mouse event data (drag vectors, picking of buffer vertices) and handed to the callback the
 * view registered. Drawing is only a flat background with the buffers' vertices as dots, written
 * into a pixel buffer the managed ViewCtrl paints. */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define MAX_VIEWS 64
#define PICK_RADIUS 4

/* Same layout as Jalrono.SStdVertex. */
typedef struct { float afVex[3], afTex[3], afNorm[3], afCol[4]; float fFogZ, fEdge; unsigned uPartId; } SStdVertex;

/* Same layout as CLUViz.Net's SNativeMouseEventData. */
typedef struct {
	int bIsScenePickable;
	const char *sSceneNameList;
	unsigned uScenePartId;
	int bIsLeftButtonDown, bIsRightButtonDown, bIsCtrlDown, bIsShiftDown, bIsAltDown;
	int iScreenPosX, iScreenPosY, iScreenPosDeltaX, iScreenPosDeltaY;
	double vMouseDragStart[3], vMouseDrag[3], vMouseDragDelta[3];
	double vMouseDragLocalStart[3], vMouseDragLocal[3], vMouseDragLocalDelta[3];
	double vDragDataStart[3], vDragData[3], vDragDataDelta[3];
	int eMouseEventType, eMouseEventButton, eMouseEventReturnType;
	const char *sExecScriptToolName;
} SMouseEventData;

enum { MET_NONE, MET_MOVE, MET_DOWN, MET_DRAG, MET_UP };
enum { MEB_NONE, MEB_LEFT, MEB_RIGHT, MEB_MIDDLE };
enum { MER_NOT_HANDLED, MER_HANDLED };

typedef int (*TMouseHandler)(SMouseEventData *);

typedef struct SObject { int iId, iCount, eMode; SStdVertex *pxData; struct SObject *pNext; } SObject;

typedef struct {
	int bUsed, iW, iH, iPanX, iPanY;
	int bCtrl, bShift, bAlt, bLeft, bRight;
	int iLastX, iLastY, iLastKey;
	double adDown[3]; /* view coordinates where the button went down */
	char *sScriptName, *sScript, *sOutput;
	int bOutputError;
	TMouseHandler pfMouse;
	SObject *pObjects;
	char acPickName[32];
} SView;

static pthread_mutex_t g_xLock = PTHREAD_MUTEX_INITIALIZER;
static int g_bRunning, g_iNextObjId = 1;
static char *g_sScriptPath;
static SView g_aView[MAX_VIEWS + 1]; /* index = handle, 0 unused */

static char *dupstr(const char *s) { return strdup(s ? s : ""); }

static SView *view(int h) { return (h > 0 && h <= MAX_VIEWS && g_aView[h].bUsed) ? &g_aView[h] : NULL; }

static void appendOutput(SView *v, const char *s)
{
	size_t n = strlen(v->sOutput), m = strlen(s);
	v->sOutput = realloc(v->sOutput, n + m + 1);
	memcpy(v->sOutput + n, s, m + 1);
}

/* Loads the engine's start script into a view under the name "CLUViz". */
static void loadScript(SView *v)
{
	char acLine[1024];
	FILE *f;
	long n;
	int iLines = 0;
	if (!g_sScriptPath || !*g_sScriptPath) return;
	if (!(f = fopen(g_sScriptPath, "rb"))) {
		snprintf(acLine, sizeof acLine, "Error: script file '%s' not found.\n", g_sScriptPath);
		appendOutput(v, acLine);
		v->bOutputError = 1;
		return;
	}
	fseek(f, 0, SEEK_END); n = ftell(f); fseek(f, 0, SEEK_SET);
	free(v->sScript);
	v->sScript = calloc(1, n + 1);
	n = (long)fread(v->sScript, 1, n, f);
	fclose(f);
	for (long i = 0; i < n; ++i) iLines += v->sScript[i] == '\n';
	if (n > 0 && v->sScript[n - 1] != '\n') ++iLines;
	free(v->sScriptName);
	v->sScriptName = dupstr("CLUViz");
	snprintf(acLine, sizeof acLine, "Script 'CLUViz' loaded: %d lines from '%s'.\n", iLines, g_sScriptPath);
	appendOutput(v, acLine);
}

static void freeView(SView *v)
{
	while (v->pObjects) { SObject *o = v->pObjects; v->pObjects = o->pNext; free(o->pxData); free(o); }
	free(v->sScriptName); free(v->sScript); free(v->sOutput);
	memset(v, 0, sizeof *v);
}

int StartEngine(const char *sEnvPath, const char *sScriptPath)
{
	struct stat st;
	if (sEnvPath && *sEnvPath && (stat(sEnvPath, &st) != 0 || !S_ISDIR(st.st_mode))) return 0;
	pthread_mutex_lock(&g_xLock);
	free(g_sScriptPath);
	g_sScriptPath = dupstr(sScriptPath);
	g_bRunning = 1;
	pthread_mutex_unlock(&g_xLock);
	return 1;
}

void EndEngine(void)
{
	pthread_mutex_lock(&g_xLock);
	for (int h = 1; h <= MAX_VIEWS; ++h) if (g_aView[h].bUsed) freeView(&g_aView[h]);
	g_bRunning = 0;
	pthread_mutex_unlock(&g_xLock);
}

/* With bLock the state is read under the engine lock, after a start or end in progress. */
int IsEngineRunning(int bLock)
{
	int b;
	if (bLock) pthread_mutex_lock(&g_xLock);
	b = g_bRunning;
	if (bLock) pthread_mutex_unlock(&g_xLock);
	return b;
}

int CreateView(int iW, int iH)
{
	int h = 0;
	pthread_mutex_lock(&g_xLock);
	if (g_bRunning)
		for (h = 1; h <= MAX_VIEWS && g_aView[h].bUsed; ++h) ;
	if (h > MAX_VIEWS || !g_bRunning) h = 0;
	if (h) {
		SView *v = &g_aView[h];
		v->bUsed = 1; v->iW = iW; v->iH = iH;
		v->sOutput = dupstr("");
		loadScript(v);
	}
	pthread_mutex_unlock(&g_xLock);
	return h;
}

int DestroyView(int h)
{
	SView *v;
	pthread_mutex_lock(&g_xLock);
	if ((v = view(h))) freeView(v);
	pthread_mutex_unlock(&g_xLock);
	return v != NULL;
}

int SetViewSize(int h, int iW, int iH)
{
	SView *v;
	pthread_mutex_lock(&g_xLock);
	if ((v = view(h))) { v->iW = iW; v->iH = iH; }
	pthread_mutex_unlock(&g_xLock);
	return v != NULL;
}

int ClearScript(int h, const char *sName)
{
	SView *v;
	int bOk = 0;
	pthread_mutex_lock(&g_xLock);
	if ((v = view(h)) && v->sScriptName && !strcmp(v->sScriptName, sName)) {
		free(v->sScriptName); free(v->sScript);
		v->sScriptName = v->sScript = NULL;
		v->sOutput[0] = 0;
		v->bOutputError = 0;
		bOk = 1;
	}
	pthread_mutex_unlock(&g_xLock);
	return bOk;
}

/* Copies the script output (up to iSize - 1 chars) and returns its full length, -1 for no view. */
int GetScriptOutput(int h, char *pcText, int iSize, int *pbIsError)
{
	SView *v;
	int n = -1;
	pthread_mutex_lock(&g_xLock);
	if ((v = view(h))) {
		n = (int)strlen(v->sOutput);
		if (pcText && iSize > 0) { strncpy(pcText, v->sOutput, iSize - 1); pcText[iSize - 1] = 0; }
		if (pbIsError) *pbIsError = v->bOutputError;
	}
	pthread_mutex_unlock(&g_xLock);
	return n;
}

int SetViewMouseEventHandler(int h, TMouseHandler pf)
{
	SView *v;
	pthread_mutex_lock(&g_xLock);
	if ((v = view(h))) v->pfMouse = pf;
	pthread_mutex_unlock(&g_xLock);
	return v != NULL;
}

/* Keeps the modifier state; iKey is a CLUViz key code. */
int ViewKey(int h, int iKey, int bDown)
{
	SView *v;
	pthread_mutex_lock(&g_xLock);
	if ((v = view(h))) {
		if (iKey == 65505 || iKey == 65506) v->bShift = bDown;
		else if (iKey == 65507 || iKey == 65508) v->bCtrl = bDown;
		else if (iKey == 65383 || iKey == 65513 || iKey == 65514) v->bAlt = bDown;
		if (bDown) v->iLastKey = iKey;
	}
	pthread_mutex_unlock(&g_xLock);
	return v != NULL;
}

static double scale(const SView *v) { return ((v->iW < v->iH ? v->iW : v->iH) > 1 ? (v->iW < v->iH ? v->iW : v->iH) : 2) / 2.0; }

static void toScreen(const SView *v, const float *p, int *x, int *y)
{
	double s = scale(v);
	*x = (int)(v->iW / 2 + v->iPanX + p[0] * s + 0.5);
	*y = (int)(v->iH / 2 + v->iPanY - p[1] * s + 0.5);
}

static void toWorld(const SView *v, int x, int y, double *w)
{
	double s = scale(v);
	w[0] = (x - v->iW / 2 - v->iPanX) / s;
	w[1] = (v->iH / 2 + v->iPanY - y) / s;
	w[2] = 0;
}

static void pick(SView *v, int x, int y, SMouseEventData *d)
{
	for (SObject *o = v->pObjects; o; o = o->pNext)
		for (int i = 0; i < o->iCount; ++i) {
			int px, py;
			toScreen(v, o->pxData[i].afVex, &px, &py);
			if (abs(px - x) <= PICK_RADIUS && abs(py - y) <= PICK_RADIUS) {
				snprintf(v->acPickName, sizeof v->acPickName, "Object%d", o->iId);
				d->bIsScenePickable = 1;
				d->sSceneNameList = v->acPickName;
				d->uScenePartId = o->pxData[i].uPartId;
				return;
			}
		}
}

/* Passes a mouse event of the view's window on to the registered handler; a move with a button
 * held becomes a drag, which pans the view unless the handler reports it handled. */
int ViewMouse(int h, int eType, int eButton, int x, int y)
{
	SMouseEventData d;
	TMouseHandler pf;
	SView *v;
	int eRet = MER_NOT_HANDLED;
	pthread_mutex_lock(&g_xLock);
	if (!(v = view(h))) { pthread_mutex_unlock(&g_xLock); return -1; }
	memset(&d, 0, sizeof d);
	if (eType == MET_DOWN) {
		if (eButton == MEB_LEFT) v->bLeft = 1;
		if (eButton == MEB_RIGHT) v->bRight = 1;
		v->iLastX = x; v->iLastY = y;
		toWorld(v, x, y, v->adDown);
	} else if (eType == MET_UP) {
		if (eButton == MEB_LEFT) v->bLeft = 0;
		if (eButton == MEB_RIGHT) v->bRight = 0;
	} else if (eType == MET_MOVE && (v->bLeft || v->bRight)) {
		eType = MET_DRAG;
		eButton = v->bLeft ? MEB_LEFT : MEB_RIGHT;
	}
	d.eMouseEventType = eType; d.eMouseEventButton = eButton;
	d.bIsLeftButtonDown = v->bLeft; d.bIsRightButtonDown = v->bRight;
	d.bIsCtrlDown = v->bCtrl; d.bIsShiftDown = v->bShift; d.bIsAltDown = v->bAlt;
	d.iScreenPosX = x; d.iScreenPosY = y;
	d.iScreenPosDeltaX = x - v->iLastX; d.iScreenPosDeltaY = y - v->iLastY;
	memcpy(d.vMouseDragStart, v->adDown, sizeof v->adDown);
	toWorld(v, x, y, d.vMouseDrag);
	for (int i = 0; i < 3; ++i) d.vMouseDragDelta[i] = d.vMouseDrag[i] - d.vMouseDragStart[i];
	/* no scene transforms: local and drag data coordinates are the view's */
	memcpy(d.vMouseDragLocalStart, d.vMouseDragStart, 9 * sizeof(double));
	memcpy(d.vDragDataStart, d.vMouseDragStart, 9 * sizeof(double));
	pick(v, x, y, &d);
	pf = v->pfMouse;
	pthread_mutex_unlock(&g_xLock);

	if (pf) eRet = pf(&d);

	pthread_mutex_lock(&g_xLock);
	if ((v = view(h))) {
		if (eType == MET_DRAG && eRet == MER_NOT_HANDLED) { v->iPanX += x - v->iLastX; v->iPanY += y - v->iLastY; }
		v->iLastX = x; v->iLastY = y;
	}
	pthread_mutex_unlock(&g_xLock);
	return eRet;
}

/* Makes a vertex buffer of iCount vertices in the view; the engine owns it, the caller fills it. */
SStdVertex *NewViewObject(int h, int iCount, int eMode, int *piId)
{
	SView *v;
	SObject *o = NULL;
	*piId = 0;
	pthread_mutex_lock(&g_xLock);
	if ((v = view(h)) && iCount >= 0) {
		o = calloc(1, sizeof *o);
		o->iId = g_iNextObjId++;
		o->iCount = iCount; o->eMode = eMode;
		o->pxData = calloc(iCount ? iCount : 1, sizeof(SStdVertex));
		o->pNext = v->pObjects;
		v->pObjects = o;
		*piId = o->iId;
	}
	pthread_mutex_unlock(&g_xLock);
	return o ? o->pxData : NULL;
}

int DeleteViewObject(int h, int iId)
{
	SView *v;
	int bOk = 0;
	pthread_mutex_lock(&g_xLock);
	if ((v = view(h)))
		for (SObject **pp = &v->pObjects; *pp; pp = &(*pp)->pNext)
			if ((*pp)->iId == iId) {
				SObject *o = *pp;
				*pp = o->pNext;
				free(o->pxData); free(o);
				bOk = 1;
				break;
			}
	pthread_mutex_unlock(&g_xLock);
	return bOk;
}

static unsigned argb(const float *c)
{
	unsigned u = 0;
	for (int i = 0; i < 4; ++i) {
		float f = c[(i + 3) % 4]; /* alpha first */
		int b = f <= 0 ? 0 : f >= 1 ? 255 : (int)(f * 255 + 0.5);
		u = (u << 8) | (unsigned)b;
	}
	return u;
}

/* Draws the view into 32 bit ARGB pixels of iW x iH with a row stride of iStride bytes. */
int RenderView(int h, unsigned char *pPixels, int iW, int iH, int iStride)
{
	SView *v;
	pthread_mutex_lock(&g_xLock);
	if ((v = view(h))) {
		for (int y = 0; y < iH; ++y)
			for (int x = 0; x < iW; ++x) ((unsigned *)(pPixels + y * iStride))[x] = 0xFF202830u;
		for (SObject *o = v->pObjects; o; o = o->pNext)
			for (int i = 0; i < o->iCount; ++i) {
				int px, py;
				unsigned c = argb(o->pxData[i].afCol) | 0xFF000000u;
				toScreen(v, o->pxData[i].afVex, &px, &py);
				for (int y = py - 1; y <= py + 1; ++y)
					for (int x = px - 1; x <= px + 1; ++x)
						if (x >= 0 && y >= 0 && x < iW && y < iH) ((unsigned *)(pPixels + y * iStride))[x] = c;
			}
	}
	pthread_mutex_unlock(&g_xLock);
	return v != NULL;
}
