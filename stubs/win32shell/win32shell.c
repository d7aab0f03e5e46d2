/*
 * Stand-in for the Windows DLLs that Sellania.GuiControls calls through P/Invoke (stubs/win32shell):
 * not Windows, only the four entry points its folder tree uses. Mono loads this library in place
 * of shell32.dll, shlwapi.dll and user32.dll for that assembly alone, through the dllmap entries
 * of Sellania.GuiControls.dll.config.
 *
 *   shlwapi StrCmpLogicalW  compares two UTF-16 strings in natural order: digit runs by their
 *                           value ("file2" before "file10"), other characters ignoring case.
 *   shell32 SHGetFileInfo   gives no icon: it clears the SHFILEINFO and returns 0.
 *   shell32 ShellExecuteEx  has no shell to hand the verb to: it returns FALSE.
 *   user32  DestroyIcon     has no icons to free: it returns TRUE for a non-null handle.
 *
 * Built by the project build of 003 (gcc -shared -fPIC), next to Sellania.GuiControls.dll.
 */
#include <stdint.h>
#include <string.h>

typedef uint16_t WCHAR;

static WCHAR lower(WCHAR c)
{
    if (c >= 'A' && c <= 'Z')
    {
        return (WCHAR)(c - 'A' + 'a');
    }
    return c;
}

static int is_digit(WCHAR c)
{
    return c >= '0' && c <= '9';
}

int StrCmpLogicalW(const WCHAR *psz1, const WCHAR *psz2)
{
    const WCHAR *a = psz1 ? psz1 : (const WCHAR *)u"";
    const WCHAR *b = psz2 ? psz2 : (const WCHAR *)u"";
    while (*a && *b)
    {
        if (is_digit(*a) && is_digit(*b))
        {
            /* Compare the runs by value: skip leading zeros, then the longer run is larger, and
               runs of one length compare digit by digit. */
            const WCHAR *ea, *eb;
            size_t na, nb;
            while (*a == '0' && is_digit(a[1]))
            {
                a++;
            }
            while (*b == '0' && is_digit(b[1]))
            {
                b++;
            }
            for (ea = a; is_digit(*ea); ea++)
            {
            }
            for (eb = b; is_digit(*eb); eb++)
            {
            }
            na = (size_t)(ea - a);
            nb = (size_t)(eb - b);
            if (na != nb)
            {
                return na < nb ? -1 : 1;
            }
            for (; a < ea; a++, b++)
            {
                if (*a != *b)
                {
                    return *a < *b ? -1 : 1;
                }
            }
        }
        else
        {
            WCHAR ca = lower(*a), cb = lower(*b);
            if (ca != cb)
            {
                return ca < cb ? -1 : 1;
            }
            a++;
            b++;
        }
    }
    if (*a || *b)
    {
        return *a ? 1 : -1;
    }
    return 0;
}

intptr_t SHGetFileInfo(const char *pszPath, uint32_t dwFileAttributes, void *psfi, uint32_t cbFileInfo, uint32_t uFlags)
{
    if (psfi != NULL)
    {
        memset(psfi, 0, cbFileInfo);
    }
    return 0;
}

int ShellExecuteEx(void *lpExecInfo)
{
    return 0;
}

int DestroyIcon(intptr_t hIcon)
{
    return hIcon != 0;
}
