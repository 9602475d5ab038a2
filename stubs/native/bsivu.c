/* Stand-in for the planar-graph library (bsivu.dll): a half-edge graph of nodes with face and vertex successor
   loops (edge mate = vsucc (fsucc (node))), mask bits, node arrays, a graph stack, and the merge / regularize /
   parity operations that the polygon booleans use. Merge and regularize work on xy coordinates: nodes at one
   point form one vertex, ordered counterclockwise by the direction of their edges. */
#include <stdlib.h>
#include <string.h>
#include <math.h>

typedef struct VuNode
{
    struct VuNode *fs, *vs, *mate;
    unsigned int mask;
    int id;
    double x, y, z;
} VuNode;

typedef struct { VuNode **items; int count, cap, read; } VuArray;
typedef struct { VuNode **nodes; int count, cap; } VuNodeList;

typedef struct
{
    VuNodeList cur;
    VuNodeList *stack;
    int stackSize;
    unsigned int freeMasks;
    int nextId;
} VuGraph;

#define VU_TOL 1.0e-9
#define VU_BOUNDARY_EDGE 0x1u

static void list_add (VuNodeList *list, VuNode *node)
{
    if (list->count == list->cap)
    {
        list->cap = list->cap ? 2 * list->cap : 64;
        list->nodes = (VuNode **) realloc (list->nodes, list->cap * sizeof (VuNode *));
    }
    list->nodes[list->count++] = node;
}

static void list_free (VuNodeList *list)
{
    int i;
    for (i = 0; i < list->count; i++)
        free (list->nodes[i]);
    free (list->nodes);
    memset (list, 0, sizeof (*list));
}

static VuNode *new_node (VuGraph *graph)
{
    VuNode *node = (VuNode *) calloc (1, sizeof (VuNode));
    node->id = graph->nextId++;
    list_add (&graph->cur, node);
    return node;
}

VuGraph *vu_newVuSet (int extraBytesPerVuNode)
{
    VuGraph *graph = (VuGraph *) calloc (1, sizeof (VuGraph));
    graph->freeMasks = 0xFFFF0000u;
    return graph;
}

VuGraph *vu_freeVuSet (VuGraph *graph)
{
    int i;
    if (!graph)
        return NULL;
    list_free (&graph->cur);
    for (i = 0; i < graph->stackSize; i++)
        list_free (&graph->stack[i]);
    free (graph->stack);
    free (graph);
    return NULL;
}

void vu_reinitializeVuSet (VuGraph *graph)
{
    list_free (&graph->cur);
}

int vu_countNodeAllocations (VuGraph *graph) { return graph->cur.count; }

VuNode *vu_fsucc (VuNode *node) { return node->fs; }
VuNode *vu_vsucc (VuNode *node) { return node->vs; }
VuNode *vu_edgeMate (VuNode *node) { return node->vs ? node->fs->vs : NULL; }

VuNode *vu_fpred (VuNode *node)
{
    VuNode *p = node;
    while (p->fs != node)
        p = p->fs;
    return p;
}

VuNode *vu_vpred (VuNode *node)
{
    VuNode *p = node;
    while (p->vs != node)
        p = p->vs;
    return p;
}

int vu_getIndex (VuNode *node) { return node->id; }

/* Exchanges the vertex successors of A and B (joining or splitting vertex loops) and the face successors of their
   face predecessors, so every edge keeps its mate. */
void vu_vertexTwist (VuGraph *graph, VuNode *a, VuNode *b)
{
    VuNode *pa = vu_fpred (a), *pb = vu_fpred (b), *t;
    t = a->vs; a->vs = b->vs; b->vs = t;
    pa->fs = b;
    pb->fs = a;
}

/* An edge alone: a's face loop runs a, b; each end is its own vertex. */
void vu_makePair (VuGraph *graph, VuNode **a, VuNode **b)
{
    *a = new_node (graph);
    *b = new_node (graph);
    (*a)->fs = *b; (*b)->fs = *a;
    (*a)->vs = *a; (*b)->vs = *b;
    (*a)->mate = *b; (*b)->mate = *a;
}

/* Inserts a vertex in P's edge: a follows P in its face, b follows P's mate. A null P makes a closed one-edge loop
   whose two nodes share one vertex. */
void vu_splitEdge (VuGraph *graph, VuNode *p, VuNode **a, VuNode **b)
{
    VuNode *mate;
    *a = new_node (graph);
    *b = new_node (graph);
    (*a)->mate = *b; (*b)->mate = *a;
    if (!p)
    {
        (*a)->fs = *a; (*b)->fs = *b;
        (*a)->vs = *b; (*b)->vs = *a;
        return;
    }
    mate = vu_edgeMate (p);
    (*a)->fs = p->fs; p->fs = *a;
    (*b)->fs = mate->fs; mate->fs = *b;
    (*a)->vs = *b; (*b)->vs = *a;
    (*a)->mate = mate; mate->mate = *a;
    (*b)->mate = p; p->mate = *b;
    (*a)->mask = p->mask; (*b)->mask = mate->mask;
    (*a)->x = (*b)->x = p->x; (*a)->y = (*b)->y = p->y; (*a)->z = (*b)->z = p->z;
}

unsigned int vu_grabMask (VuGraph *graph)
{
    unsigned int bit;
    for (bit = 0x10000u; bit; bit <<= 1)
        if (graph->freeMasks & bit)
        {
            graph->freeMasks &= ~bit;
            return bit;
        }
    return 0;
}

void vu_returnMask (VuGraph *graph, unsigned int m) { graph->freeMasks |= (m & 0xFFFF0000u); }

unsigned int vu_getMask (VuNode *node, unsigned int bits) { return node->mask & bits; }
unsigned int vu_setMask (VuNode *node, unsigned int bits) { return node->mask |= bits; }
unsigned int vu_clrMask (VuNode *node, unsigned int bits) { return node->mask &= ~bits; }
unsigned int vu_writeMask (VuNode *node, unsigned int bits, int value)
{
    return value ? vu_setMask (node, bits) : vu_clrMask (node, bits);
}

void vu_setMaskAroundEdge (VuNode *node, unsigned int bits) { node->mask |= bits; vu_edgeMate (node)->mask |= bits; }

void vu_setMaskAroundFace (VuNode *start, unsigned int m)
{
    VuNode *p = start;
    do { p->mask |= m; p = p->fs; } while (p != start);
}

void vu_setMaskAroundVertex (VuNode *start, unsigned int m)
{
    VuNode *p = start;
    do { p->mask |= m; p = p->vs; } while (p != start);
}

void vu_clearMaskInSet (VuGraph *graph, unsigned int m)
{
    int i;
    for (i = 0; i < graph->cur.count; i++)
        graph->cur.nodes[i]->mask &= ~m;
}

void vu_setMaskInSet (VuGraph *graph, unsigned int m)
{
    int i;
    for (i = 0; i < graph->cur.count; i++)
        graph->cur.nodes[i]->mask |= m;
}

void vu_setXYZ (VuNode *node, double x, double y, double z) { node->x = x; node->y = y; node->z = z; }

void vu_setXYZAroundVertex (VuNode *start, double x, double y, double z)
{
    VuNode *p = start;
    do { vu_setXYZ (p, x, y, z); p = p->vs; } while (p != start);
}

void vu_getXYZ (double *x, double *y, double *z, VuNode *node) { *x = node->x; *y = node->y; *z = node->z; }

/* Signed xy area of the face loop: positive when counterclockwise. */
double vu_area (VuNode *start)
{
    double sum = 0.0;
    VuNode *p = start;
    do { sum += (p->x - start->x) * (p->fs->y - start->y) - (p->fs->x - start->x) * (p->y - start->y); p = p->fs; } while (p != start);
    return 0.5 * sum;
}

double vu_markFaceAndComputeArea (VuNode *start, unsigned int mask)
{
    vu_setMaskAroundFace (start, mask);
    return vu_area (start);
}

int vu_countEdgesAroundFace (VuNode *start) { int n = 0; VuNode *p = start; do { n++; p = p->fs; } while (p != start); return n; }
int vu_countEdgesAroundVertex (VuNode *start) { int n = 0; VuNode *p = start; do { n++; p = p->vs; } while (p != start); return n; }
int vu_countMaskAroundFace (VuNode *start, unsigned int m) { int n = 0; VuNode *p = start; do { if (p->mask & m) n++; p = p->fs; } while (p != start); return n; }
int vu_countMaskAroundVertex (VuNode *start, unsigned int m) { int n = 0; VuNode *p = start; do { if (p->mask & m) n++; p = p->vs; } while (p != start); return n; }
int vu_countMateMaskAroundFace (VuNode *start, unsigned int m) { int n = 0; VuNode *p = start; do { if (vu_edgeMate (p)->mask & m) n++; p = p->fs; } while (p != start); return n; }
int vu_countMateMaskAroundVertex (VuNode *start, unsigned int m) { int n = 0; VuNode *p = start; do { if (vu_edgeMate (p)->mask & m) n++; p = p->vs; } while (p != start); return n; }

/* Node arrays. */
VuArray *vu_grabArray (VuGraph *graph) { return (VuArray *) calloc (1, sizeof (VuArray)); }
VuArray *vu_grabLargestArray (VuGraph *graph) { return vu_grabArray (graph); }
void vu_returnArray (VuGraph *graph, VuArray *array) { if (array) { free (array->items); free (array); } }
void vu_arrayClear (VuArray *array) { array->count = 0; array->read = 0; }
void vu_arrayOpen (VuArray *array) { array->read = 0; }

void vu_arrayAdd (VuArray *array, VuNode *node)
{
    if (array->count == array->cap)
    {
        array->cap = array->cap ? 2 * array->cap : 32;
        array->items = (VuNode **) realloc (array->items, array->cap * sizeof (VuNode *));
    }
    array->items[array->count++] = node;
}

int vu_arrayRead (VuArray *array, VuNode **node)
{
    if (array->read >= array->count)
    {
        *node = NULL;
        return 0;
    }
    *node = array->items[array->read++];
    return 1;
}

VuNode *vu_arrayRemoveLast (VuArray *array) { return array->count > 0 ? array->items[--array->count] : NULL; }

void vu_collectAllNodes (VuArray *array, VuGraph *graph)
{
    int i;
    vu_arrayClear (array);
    for (i = 0; i < graph->cur.count; i++)
        vu_arrayAdd (array, graph->cur.nodes[i]);
}

void vu_collectMaskedNodes (VuArray *array, VuGraph *graph, unsigned int m)
{
    int i;
    vu_arrayClear (array);
    for (i = 0; i < graph->cur.count; i++)
        if (graph->cur.nodes[i]->mask & m)
            vu_arrayAdd (array, graph->cur.nodes[i]);
}

void vu_collectUnMaskedNodes (VuArray *array, VuGraph *graph, unsigned int m)
{
    int i;
    vu_arrayClear (array);
    for (i = 0; i < graph->cur.count; i++)
        if (!(graph->cur.nodes[i]->mask & m))
            vu_arrayAdd (array, graph->cur.nodes[i]);
}

/* One node per loop (face loops when byFace, else vertex loops), through a borrowed mask. */
static void collect_loops (VuGraph *graph, int byFace, VuArray *unmasked, VuArray *mixed, VuArray *masked, unsigned int m)
{
    unsigned int visited = vu_grabMask (graph);
    int i, n, total;
    vu_clearMaskInSet (graph, visited);
    for (i = 0; i < graph->cur.count; i++)
    {
        VuNode *seed = graph->cur.nodes[i];
        if (seed->mask & visited)
            continue;
        if (byFace)
        {
            vu_setMaskAroundFace (seed, visited);
            n = vu_countMaskAroundFace (seed, m);
            total = vu_countEdgesAroundFace (seed);
        }
        else
        {
            vu_setMaskAroundVertex (seed, visited);
            n = 0;
            total = 1;
        }
        if (0 == n)
            vu_arrayAdd (unmasked, seed);
        else if (n == total)
            vu_arrayAdd (masked, seed);
        else
            vu_arrayAdd (mixed, seed);
    }
    vu_clearMaskInSet (graph, visited);
    vu_returnMask (graph, visited);
}

void vu_collectMaskedFaceLoops (VuArray *unmasked, VuArray *mixed, VuArray *masked, VuGraph *graph, unsigned int m)
{
    vu_arrayClear (unmasked);
    if (mixed != unmasked)
        vu_arrayClear (mixed);
    if (masked != unmasked && masked != mixed)
        vu_arrayClear (masked);
    collect_loops (graph, 1, unmasked, mixed, masked, m);
}

void vu_collectVertexLoops (VuArray *array, VuGraph *graph)
{
    vu_arrayClear (array);
    collect_loops (graph, 0, array, array, array, 0);
}

/* Rebuilds the vertex loops from the coordinates: nodes at one xy point join one vertex, counterclockwise by the
   direction of their edges; then each face successor is the vertex predecessor of the edge mate. */
static double node_angle (VuNode *node)
{
    VuNode *far = node->mate;
    return atan2 (far->y - node->y, far->x - node->x);
}

static int compare_position (const void *a, const void *b)
{
    const VuNode *p = *(VuNode * const *) a, *q = *(VuNode * const *) b;
    if (fabs (p->x - q->x) > VU_TOL) return p->x < q->x ? -1 : 1;
    if (fabs (p->y - q->y) > VU_TOL) return p->y < q->y ? -1 : 1;
    {
        double ap = node_angle ((VuNode *) p), aq = node_angle ((VuNode *) q);
        return ap < aq ? -1 : ap > aq ? 1 : p->id - q->id;
    }
}

static void rebuild_topology (VuGraph *graph)
{
    int n = graph->cur.count, i, start;
    VuNode **sorted = (VuNode **) malloc (n * sizeof (VuNode *));
    memcpy (sorted, graph->cur.nodes, n * sizeof (VuNode *));
    for (i = 0; i < n; i++)
        sorted[i]->mate = vu_edgeMate (sorted[i]);
    qsort (sorted, n, sizeof (VuNode *), compare_position);
    for (start = 0; start < n; )
    {
        int end = start + 1;
        while (end < n && fabs (sorted[end]->x - sorted[start]->x) <= VU_TOL && fabs (sorted[end]->y - sorted[start]->y) <= VU_TOL)
            end++;
        for (i = start; i < end; i++)
            sorted[i]->vs = sorted[i + 1 < end ? i + 1 : start];
        start = end;
    }
    for (i = 0; i < n; i++)
        sorted[i]->fs = vu_vpred (sorted[i]->mate);
    free (sorted);
}

static int same_point (double ax, double ay, double bx, double by)
{
    return fabs (ax - bx) <= VU_TOL && fabs (ay - by) <= VU_TOL;
}

/* Fractions along edge p (from p to its mate's point) where edge q touches it, strictly inside. */
static int edge_splits (VuNode *p, VuNode *q, double *out)
{
    double ax = p->x, ay = p->y, bx = p->mate->x, by = p->mate->y;
    double cx = q->x, cy = q->y, dx = q->mate->x, dy = q->mate->y;
    double ux = bx - ax, uy = by - ay, vx = dx - cx, vy = dy - cy;
    double den = ux * vy - uy * vx, len2 = ux * ux + uy * uy;
    int count = 0;
    if (len2 <= VU_TOL * VU_TOL)
        return 0;
    if (fabs (den) > VU_TOL * sqrt (len2 * (vx * vx + vy * vy)))
    {
        double s = ((cx - ax) * vy - (cy - ay) * vx) / den;
        double t = ((cx - ax) * uy - (cy - ay) * ux) / den;
        if (s > VU_TOL && s < 1.0 - VU_TOL && t > -VU_TOL && t < 1.0 + VU_TOL)
            out[count++] = s;
        return count;
    }
    /* parallel: ends of q lying on p */
    if (fabs ((cx - ax) * uy - (cy - ay) * ux) > VU_TOL * sqrt (len2))
        return 0;
    {
        double s0 = ((cx - ax) * ux + (cy - ay) * uy) / len2, s1 = ((dx - ax) * ux + (dy - ay) * uy) / len2;
        if (s0 > VU_TOL && s0 < 1.0 - VU_TOL) out[count++] = s0;
        if (s1 > VU_TOL && s1 < 1.0 - VU_TOL) out[count++] = s1;
    }
    return count;
}

/* Splits edges where they cross or touch, then joins coincident points into vertices. The loops' edges become
   boundary edges. */
void vu_mergeOrUnionLoops (VuGraph *graph, int mergeType)
{
    int changed = 1, i, j;
    vu_setMaskInSet (graph, VU_BOUNDARY_EDGE);
    for (i = 0; i < graph->cur.count; i++)
        graph->cur.nodes[i]->mate = vu_edgeMate (graph->cur.nodes[i]);
    while (changed)
    {
        changed = 0;
        for (i = 0; i < graph->cur.count && !changed; i++)
        {
            VuNode *p = graph->cur.nodes[i];
            for (j = 0; j < graph->cur.count && !changed; j++)
            {
                VuNode *q = graph->cur.nodes[j];
                double s[2];
                if (q == p || q == p->mate || q->id > q->mate->id)
                    continue;
                if (edge_splits (p, q, s) > 0)
                {
                    VuNode *a, *b;
                    double x = p->x + s[0] * (p->mate->x - p->x), y = p->y + s[0] * (p->mate->y - p->y), z = p->z + s[0] * (p->mate->z - p->z);
                    vu_splitEdge (graph, p, &a, &b);
                    vu_setXYZ (a, x, y, z);
                    vu_setXYZ (b, x, y, z);
                    changed = 1;
                }
            }
        }
    }
    rebuild_topology (graph);
}

/* True when the segment from a to b crosses or touches an edge away from a and b. */
static int segment_blocked (VuGraph *graph, VuNode *a, VuNode *b)
{
    int i;
    double ux = b->x - a->x, uy = b->y - a->y;
    for (i = 0; i < graph->cur.count; i++)
    {
        VuNode *p = graph->cur.nodes[i], *q = p->mate;
        double vx = q->x - p->x, vy = q->y - p->y, den = ux * vy - uy * vx, s, t;
        if (same_point (p->x, p->y, a->x, a->y) || same_point (p->x, p->y, b->x, b->y)
            || same_point (q->x, q->y, a->x, a->y) || same_point (q->x, q->y, b->x, b->y))
            continue;
        if (fabs (den) <= VU_TOL)
            continue;
        s = ((p->x - a->x) * vy - (p->y - a->y) * vx) / den;
        t = ((p->x - a->x) * uy - (p->y - a->y) * ux) / den;
        if (s > -VU_TOL && s < 1.0 + VU_TOL && t > -VU_TOL && t < 1.0 + VU_TOL)
            return 1;
    }
    return 0;
}

static void mark_component (VuNode *seed, unsigned int m)
{
    /* flood over face and vertex successors */
    VuArray stack = { 0 };
    VuNode *p;
    vu_arrayAdd (&stack, seed);
    while (NULL != (p = vu_arrayRemoveLast (&stack)))
    {
        if (p->mask & m)
            continue;
        p->mask |= m;
        vu_arrayAdd (&stack, p->fs);
        vu_arrayAdd (&stack, p->vs);
    }
    free (stack.items);
}

/* Joins each separate loop group (an island) to the others by an edge from its leftmost point to the nearest point
   it can see, so every face with holes is one face loop. */
void vu_regularizeGraph (VuGraph *graph)
{
    unsigned int joined = vu_grabMask (graph);
    int i, j, progress = 1;
    if (0 == graph->cur.count)
    {
        vu_returnMask (graph, joined);
        return;
    }
    vu_clearMaskInSet (graph, joined);
    {
        VuNode *left = graph->cur.nodes[0];
        for (i = 1; i < graph->cur.count; i++)
            if (compare_position (&graph->cur.nodes[i], &left) < 0)
                left = graph->cur.nodes[i];
        mark_component (left, joined);
    }
    while (progress)
    {
        VuNode *island = NULL, *best = NULL;
        double bestDist = 0.0;
        progress = 0;
        for (i = 0; i < graph->cur.count; i++)
        {
            VuNode *p = graph->cur.nodes[i];
            if (!(p->mask & joined) && (NULL == island || compare_position (&p, &island) < 0))
                island = p;
        }
        if (NULL == island)
            break;
        for (j = 0; j < graph->cur.count; j++)
        {
            VuNode *q = graph->cur.nodes[j];
            double d = (q->x - island->x) * (q->x - island->x) + (q->y - island->y) * (q->y - island->y);
            if (!(q->mask & joined) || (best && d >= bestDist) || segment_blocked (graph, island, q))
                continue;
            best = q;
            bestDist = d;
        }
        mark_component (island, joined);
        if (best)
        {
            VuNode *a, *b;
            vu_makePair (graph, &a, &b);
            vu_setXYZ (a, island->x, island->y, island->z);
            vu_setXYZ (b, best->x, best->y, best->z);
            a->mask |= joined;
            b->mask |= joined;
            rebuild_topology (graph);
        }
        progress = 1;
    }
    vu_clearMaskInSet (graph, joined);
    vu_returnMask (graph, joined);
}

/* Marks faces by the parity of boundaryMask edges crossed from the exterior (the most negative face of each
   group): faces reached across an even number get parityMask, the exterior faces get exteriorMask. Returns 0: the
   exterior's parity is even. */
int vu_markParity (VuGraph *graph, unsigned int exteriorMask, unsigned int parityMask, unsigned int boundaryMask)
{
    unsigned int done = vu_grabMask (graph), group = vu_grabMask (graph);
    VuArray faces = { 0 }, queue = { 0 }, odd = { 0 };
    int i, head;
    vu_clearMaskInSet (graph, done | group | exteriorMask | parityMask);
    collect_loops (graph, 1, &faces, &faces, &faces, 0);
    for (i = 0; i < faces.count; i++)
    {
        VuNode *exterior = NULL, *f;
        int k;
        if (faces.items[i]->mask & group)
            continue;
        mark_component (faces.items[i], group);
        for (k = 0; k < faces.count; k++)
        {
            f = faces.items[k];
            if ((f->mask & group) && !(f->mask & done) && (NULL == exterior || vu_area (f) < vu_area (exterior)))
                exterior = f;
        }
        /* breadth-first over faces, carrying parity in the 'odd' array by index */
        vu_arrayClear (&queue);
        vu_arrayClear (&odd);
        vu_setMaskAroundFace (exterior, done | exteriorMask | parityMask);
        vu_arrayAdd (&queue, exterior);
        vu_arrayAdd (&odd, NULL);
        for (head = 0; head < queue.count; head++)
        {
            VuNode *p = queue.items[head];
            int isOdd = NULL != odd.items[head];
            do
            {
                VuNode *mate = vu_edgeMate (p);
                if (!(mate->mask & done))
                {
                    int crosses = 0 != ((p->mask | mate->mask) & boundaryMask);
                    int mateOdd = crosses ? !isOdd : isOdd;
                    vu_setMaskAroundFace (mate, done | (mateOdd ? 0 : parityMask));
                    vu_arrayAdd (&queue, mate);
                    vu_arrayAdd (&odd, mateOdd ? mate : NULL);
                }
                p = p->fs;
            } while (p != queue.items[head]);
        }
    }
    for (i = 0; i < graph->cur.count; i++)
        graph->cur.nodes[i]->mask &= ~(done | group);
    free (faces.items); free (queue.items); free (odd.items);
    vu_returnMask (graph, done);
    vu_returnMask (graph, group);
    return 0;
}

/* Frees edges chosen by keep(): each node is twisted out of its vertex first. */
static void free_edges (VuGraph *graph, unsigned int m, int marked)
{
    int i, k = 0;
    for (i = 0; i < graph->cur.count; i++)
    {
        VuNode *p = graph->cur.nodes[i];
        VuNode *mate = vu_edgeMate (p);
        int hit = 0 != ((p->mask | mate->mask) & m);
        if (hit == marked)
            p->mate = NULL; /* flag for removal; the mate is flagged when its turn comes */
        else
            p->mate = mate;
    }
    for (i = 0; i < graph->cur.count; i++)
    {
        VuNode *p = graph->cur.nodes[i];
        if (NULL == p->mate && p->vs != p)
            vu_vertexTwist (graph, p, vu_vpred (p));
    }
    for (i = 0; i < graph->cur.count; i++)
    {
        VuNode *p = graph->cur.nodes[i];
        if (NULL == p->mate)
            free (p);
        else
            graph->cur.nodes[k++] = p;
    }
    graph->cur.count = k;
}

void vu_freeMarkedEdges (VuGraph *graph, unsigned int m) { free_edges (graph, m, 1); }
void vu_freeNonMarkedEdges (VuGraph *graph, unsigned int m) { free_edges (graph, m, 0); }

/* Removes edges without barrierMask on either side that part two different faces, merging those faces; an edge
   with one face on both sides (a bridge to an island, a dangling edge) stays. */
void vu_expandFacesToBarrier (VuGraph *graph, unsigned int barrierMask)
{
    int again = 1, i;
    while (again)
    {
        again = 0;
        for (i = 0; i < graph->cur.count && !again; i++)
        {
            VuNode *p = graph->cur.nodes[i], *mate = vu_edgeMate (p), *f = p;
            int sameFace = 0;
            if ((p->mask | mate->mask) & barrierMask)
                continue;
            do { if (f == mate) sameFace = 1; f = f->fs; } while (f != p);
            if (sameFace)
                continue;
            if (p->vs != p) vu_vertexTwist (graph, p, vu_vpred (p));
            if (mate->vs != mate) vu_vertexTwist (graph, mate, vu_vpred (mate));
            {
                int k = 0, j;
                for (j = 0; j < graph->cur.count; j++)
                    if (graph->cur.nodes[j] != p && graph->cur.nodes[j] != mate)
                        graph->cur.nodes[k++] = graph->cur.nodes[j];
                graph->cur.count = k;
            }
            free (p);
            free (mate);
            again = 1;
        }
    }
}

/* The graph stack: a push saves the current graph and starts an empty one (or, for a copy push, keeps the current
   nodes and saves a copy). A pop throws the current graph away and restores the saved one. */
static VuNodeList copy_list (VuNodeList *from)
{
    VuNodeList copy = { 0 };
    int i;
    for (i = 0; i < from->count; i++)
    {
        VuNode *node = (VuNode *) malloc (sizeof (VuNode));
        *node = *from->nodes[i];
        list_add (&copy, node);
        from->nodes[i]->mate = node; /* temporary link old -> copy */
    }
    for (i = 0; i < copy.count; i++)
    {
        copy.nodes[i]->fs = copy.nodes[i]->fs->mate;
        copy.nodes[i]->vs = copy.nodes[i]->vs->mate;
    }
    for (i = 0; i < copy.count; i++)
        from->nodes[i]->mate = vu_edgeMate (from->nodes[i]);
    for (i = 0; i < copy.count; i++)
        copy.nodes[i]->mate = vu_edgeMate (copy.nodes[i]);
    return copy;
}

static int push_list (VuGraph *graph, VuNodeList list)
{
    graph->stack = (VuNodeList *) realloc (graph->stack, (graph->stackSize + 1) * sizeof (VuNodeList));
    graph->stack[graph->stackSize++] = list;
    return graph->stackSize;
}

int vu_stackPush (VuGraph *graph)
{
    VuNodeList saved = graph->cur;
    memset (&graph->cur, 0, sizeof (graph->cur));
    return push_list (graph, saved);
}

int vu_stackPushCopy (VuGraph *graph) { return push_list (graph, copy_list (&graph->cur)); }

int vu_stackPop (VuGraph *graph)
{
    if (0 == graph->stackSize)
        return 0;
    list_free (&graph->cur);
    graph->cur = graph->stack[--graph->stackSize];
    return 1;
}

int vu_stackPopNEntries (VuGraph *graph, int n)
{
    int popped = 0;
    while (popped < n && vu_stackPop (graph))
        popped++;
    return popped;
}

int vu_stackPopAll (VuGraph *graph) { return vu_stackPopNEntries (graph, graph->stackSize); }

void vu_stackExchange (VuGraph *graph)
{
    VuNodeList t;
    if (0 == graph->stackSize)
        return;
    t = graph->cur;
    graph->cur = graph->stack[graph->stackSize - 1];
    graph->stack[graph->stackSize - 1] = t;
}

int vu_stackSize (VuGraph *graph) { return graph->stackSize; }
