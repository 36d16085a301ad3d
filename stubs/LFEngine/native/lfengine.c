/*
 * STAND-IN for the native light field engine (the native half of Jalrono.ApiLF.Net: CRxLibLF,
 * CImageManager, CProjectionManager, its strings, containers and projections), written from the
 * calls the managed Module1 code makes; built into libLFEngine.so. Layouts follow
 * Jalrono.ApiLF.Net/src/Jalrono/ApiLF/EngineTypes.cs. The engine's strings and containers are owned
 * buffers (pointer, byte count); the projection maps millimetres on the sensor to the spaces.
 */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

typedef struct { void *p; size_t n; } buf;                  /* std strings/containers, CRxString */
typedef struct { float x, y, z; } vec3;                      /* Jalrono.hi */
typedef struct { float R[9]; float T[3]; } frame;            /* Jalrono.cr */
typedef struct { int iWidth, iHeight, ePix, eData; } fmt;    /* Jalrono.CRxImageFormat */
typedef struct { int iWidth, iHeight, ePix, eData; void *pv; } image; /* Runtime28.IImage */
typedef struct { float vdmin, vdmax; double fdist[12]; float sW, sH; } proj; /* Projection.hh */
typedef struct { double k1, k2; int cx, cy; } distortion;
typedef struct { int w, h; double pitch, rot; int type; distortion d; } lfformat; /* CRxLFCameraFormat */
typedef struct node { struct node *l, *parent, *r; char color, isnil; int val; } node;

#define LIB_CALIB_PATH 58084

/* ---- engine instance ---- */
unsigned lf_camera_index(const void *lib) { return *(const unsigned *)lib; }

void lf_buf_init(buf *b) { b->p = NULL; b->n = 0; }
void lf_buf_release(buf *b) { free(b->p); lf_buf_init(b); }
void lf_buf_copy(buf *d, const buf *s)
{
    d->p = s->p ? malloc(s->n) : NULL;
    d->n = s->p ? s->n : 0;
    if (d->p) memcpy(d->p, s->p, s->n);
}
void lf_string_init(buf *b, const char *s)
{
    b->n = strlen(s) + 1;
    b->p = malloc(b->n);
    memcpy(b->p, s, b->n);
}
const char *lf_string_text(const buf *b) { return b->p ? (const char *)b->p : ""; }
void lf_vector_copy(vec3 *d, const vec3 *s) { *d = *s; }
void lf_lib_release(void *lib) { lf_buf_release((buf *)((char *)lib + LIB_CALIB_PATH)); }
void lf_delete(void *p) { free(p); }

/* ---- images ---- */
void lf_image_invalidate(unsigned *valid, int id) { *valid &= ~(unsigned)id; }

static const int channels[] = { 0, 1, 3, 4, 3, 4 };        /* EPixelType: -, GRAY, RGB, RGBA, BGR, BGRA */
static const int bytes[] = { 0, 1, 1, 2, 2, 4, 4, 4, 8 };   /* EDataType: -, U8, I8, U16, I16, U32, I32, FLOAT, DOUBLE */
static const double full[] = { 1, 255, 127, 65535, 32767, 4294967295.0, 2147483647.0, 1, 1 };

static double get(const void *p, int t)
{
    switch (t) {
    case 1: return *(const uint8_t *)p;  case 2: return *(const int8_t *)p;
    case 3: return *(const uint16_t *)p; case 4: return *(const int16_t *)p;
    case 5: return *(const uint32_t *)p; case 6: return *(const int32_t *)p;
    case 7: return *(const float *)p;    default: return *(const double *)p;
    }
}
static void put(void *p, int t, double v)
{
    switch (t) {
    case 1: *(uint8_t *)p = (uint8_t)v;   break; case 2: *(int8_t *)p = (int8_t)v;   break;
    case 3: *(uint16_t *)p = (uint16_t)v; break; case 4: *(int16_t *)p = (int16_t)v; break;
    case 5: *(uint32_t *)p = (uint32_t)v; break; case 6: *(int32_t *)p = (int32_t)v; break;
    case 7: *(float *)p = (float)v;       break; default: *(double *)p = v;
    }
}

/* Converts src into dst of the given pixel and data type (dst's buffer is allocated when empty);
   with bScale the values keep their share of the full range of the data type. */
void lf_convert_image(image *dst, const image *src, int ePix, int eData, unsigned char bScale)
{
    int ci = channels[src->ePix], co = channels[ePix], bi = bytes[src->eData], bo = bytes[eData];
    double f = bScale ? full[eData] / full[src->eData] : 1.0;
    long i, n = (long)src->iWidth * src->iHeight;
    dst->iWidth = src->iWidth; dst->iHeight = src->iHeight; dst->ePix = ePix; dst->eData = eData;
    if (!dst->pv) dst->pv = malloc((size_t)n * co * bo);
    for (i = 0; i < n; i++) {
        const char *s = (const char *)src->pv + i * ci * bi;
        char *d = (char *)dst->pv + i * co * bo;
        double rgb[4] = { 0, 0, 0, full[src->eData] };
        int c;
        if (ci == 1) rgb[0] = rgb[1] = rgb[2] = get(s, src->eData);
        else for (c = 0; c < ci; c++) rgb[(src->ePix >= 4 && c < 3) ? 2 - c : c] = get(s + c * bi, src->eData);
        if (co == 1) put(d, eData, (rgb[0] + rgb[1] + rgb[2]) / 3 * f);
        else for (c = 0; c < co; c++) put(d + c * bo, eData, rgb[(ePix >= 4 && c < 3) ? 2 - c : c] * f);
    }
}

/* ---- the set of image ids (red-black tree with a head node) ---- */
void lf_tree_next(node **it)
{
    node *p = *it;
    if (p->isnil) return;
    if (!p->r->isnil) { for (p = p->r; !p->l->isnil; p = p->l) ; *it = p; return; }
    while (!(p = (*it)->parent)->isnil && *it == p->r) *it = p;
    *it = p;
}
void lf_tree_prev(node **it)
{
    node *p = *it;
    if (p->isnil) { *it = p->r; return; }
    if (!p->l->isnil) { for (p = p->l; !p->r->isnil; p = p->r) ; *it = p; return; }
    while (!(p = (*it)->parent)->isnil && *it == p->l) *it = p;
    if (!(*it)->isnil) *it = p;
}
void lf_tree_free_node(void *alloc, node *n, size_t count) { (void)alloc; (void)count; free(n); }
void lf_tree_destroy_value(void *alloc, int *val) { (void)alloc; (void)val; /* an image id needs no destruction */ }
void lf_tree_adopt(void *it, void *set) { (void)it; (void)set; /* release iterators keep no owner */ }

/* ---- projection ---- */
float lf_vd_from_relative(const proj *e, float rel, int space) { (void)space; return e->vdmin + rel * (e->vdmax - e->vdmin); }

/* The sensor measured in micro lenses of the format. */
void lf_projection_set_format(proj *e, const lfformat *f)
{
    e->sW = (float)(f->w / f->pitch);
    e->sH = (float)(f->h / f->pitch);
}

int lf_mm_to_camera(const proj *e, vec3 *o, const vec3 *i, const fmt *f)
{
    if (e->sW <= 0 || e->sH <= 0) return 0;
    o->x = f->iWidth * 0.5f - i->x * f->iWidth / e->sW;
    o->y = i->y * f->iHeight / e->sH + f->iHeight * 0.5f;
    o->z = i->z;
    return 1;
}
int lf_camera_to_mm(const proj *e, vec3 *o, const vec3 *i, const fmt *f)
{
    if (f->iWidth <= 0 || f->iHeight <= 0) return 0;
    o->x = (f->iWidth * 0.5f - i->x) * e->sW / f->iWidth;
    o->y = (i->y - f->iHeight * 0.5f) * e->sH / f->iHeight;
    o->z = i->z;
    return 1;
}
/* Absolute: camera pixels scaled by fScale about the image centre. */
int lf_mm_to_absolute(const proj *e, vec3 *o, float fScale, const vec3 *i, const fmt *f)
{
    if (!lf_mm_to_camera(e, o, i, f)) return 0;
    o->x = f->iWidth * 0.5f + (o->x - f->iWidth * 0.5f) * fScale;
    o->y = f->iHeight * 0.5f + (o->y - f->iHeight * 0.5f) * fScale;
    return 1;
}
int lf_absolute_to_mm(const proj *e, vec3 *o, float *pfScale, const vec3 *i, const fmt *f)
{
    vec3 c = *i;
    if (*pfScale == 0) return 0;
    c.x = f->iWidth * 0.5f + (i->x - f->iWidth * 0.5f) / *pfScale;
    c.y = f->iHeight * 0.5f + (i->y - f->iHeight * 0.5f) / *pfScale;
    return lf_camera_to_mm(e, o, &c, f);
}
/* Grid: millimetres in pixels of the sensor; the scale is pixels per millimetre. */
int lf_mm_to_grid(const proj *e, vec3 *o, float *pfScale, const vec3 *i, const fmt *f)
{
    if (e->sW <= 0) return 0;
    *pfScale = f->iWidth / e->sW;
    o->x = i->x * *pfScale; o->y = i->y * *pfScale; o->z = i->z;
    return 1;
}
int lf_grid_to_mm(const proj *e, vec3 *o, float *pfScale, const vec3 *i, const fmt *f)
{
    if (e->sW <= 0 || f->iWidth <= 0) return 0;
    *pfScale = f->iWidth / e->sW;
    o->x = i->x / *pfScale; o->y = i->y / *pfScale; o->z = i->z;
    return 1;
}

/* out = a followed by b: rotation a.R * b.R, translation a.R * b.T + a.T. */
void lf_frame_compose(const frame *a, frame *out, const frame *b)
{
    frame r;
    int i, j, k;
    for (i = 0; i < 3; i++) {
        for (j = 0; j < 3; j++)
            for (r.R[i * 3 + j] = 0, k = 0; k < 3; k++) r.R[i * 3 + j] += a->R[i * 3 + k] * b->R[k * 3 + j];
        for (r.T[i] = a->T[i], k = 0; k < 3; k++) r.T[i] += a->R[i * 3 + k] * b->T[k];
    }
    *out = r;
}
