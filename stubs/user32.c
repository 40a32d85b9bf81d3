/* Stand-in for Windows' user32, which Linux lacks: not a window manager. The query calls answer
   from the text table of windows named by USER32_WINDOWS, one window a line,
   "hwnd parent left top right bottom zoomed" in decimal; the calls that change a window only print
   their name and arguments. Built into stubs/USER32.DLL, found by Mono through LD_LIBRARY_PATH. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { long long hwnd, parent; RECT rect; int zoomed; } WINDOW;

/* Fills w with the table's line for hwnd; a window not in the table is all zeros. */
static int find_( intptr_t hwnd, WINDOW *w )
{
    const char *path = getenv( "USER32_WINDOWS" );
    FILE *f = path ? fopen( path, "r" ) : NULL;
    int found = 0;
    while( f && !found && fscanf( f, "%lld %lld %d %d %d %d %d", &w->hwnd, &w->parent, &w->rect.left,
                                  &w->rect.top, &w->rect.right, &w->rect.bottom, &w->zoomed ) == 7 )
    {
        found = w->hwnd == hwnd;
    }
    if( f ) { fclose( f ); }
    if( !found ) { *w = (WINDOW){ 0 }; }
    return found;
}

intptr_t GetParent( intptr_t hwnd )
{
    WINDOW w;
    find_( hwnd, &w );
    return (intptr_t)w.parent;
}

int IsZoomed( intptr_t hwnd )
{
    WINDOW w;
    find_( hwnd, &w );
    return w.zoomed != 0;
}

int GetWindowRect( intptr_t hwnd, RECT *rect )
{
    WINDOW w;
    int found = find_( hwnd, &w );
    *rect = w.rect;
    return found;
}

intptr_t SetParent( intptr_t child, intptr_t parent )
{
    printf( "SetParent %jd %jd\n", (intmax_t)child, (intmax_t)parent );
    fflush( stdout );
    return 1;
}

int SetWindowPos( intptr_t hwnd, intptr_t after, int x, int y, int cx, int cy, unsigned flags )
{
    printf( "SetWindowPos %jd %jd %d %d %d %d %u\n", (intmax_t)hwnd, (intmax_t)after, x, y, cx, cy, flags );
    fflush( stdout );
    return 1;
}

int ShowWindow( intptr_t hwnd, unsigned cmd )
{
    printf( "ShowWindow %jd %u\n", (intmax_t)hwnd, cmd );
    fflush( stdout );
    return 1;
}

int SetForegroundWindow( intptr_t hwnd )
{
    printf( "SetForegroundWindow %jd\n", (intmax_t)hwnd );
    fflush( stdout );
    return 1;
}
