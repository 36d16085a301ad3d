/*
 * STAND-IN for Windows' user32.dll SendMessage/SendMessageW, for the WinForms code that sends
 * Win32 control messages to a window handle (tree view extended styles, the elevation shield of a
 * button). Under Mono the handles are windows of Mono's own X11 toolkit: there is no Win32 window
 * procedure behind them to receive such a message, so it is not handled and the call returns 0,
 * as SendMessage does for a message a window does not process.
 * Bound through dllmap entries (user32.dll -> libuser32.so), because Mono's own config maps
 * user32.dll to libMonoSupportW, which has no SendMessage.
 */
#include <stdint.h>

intptr_t SendMessageW(void *hWnd, uint32_t uMsg, intptr_t wParam, intptr_t lParam)
{
    (void)hWnd; (void)uMsg; (void)wParam; (void)lParam;
    return 0;
}

intptr_t SendMessage(void *hWnd, uint32_t uMsg, intptr_t wParam, intptr_t lParam)
{
    return SendMessageW(hWnd, uMsg, wParam, lParam);
}
