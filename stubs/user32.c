/*
 * Stand-in for Windows' user32.dll, which Mono does not have. Built to libuser32.so, where Mono
 * looks for "user32.dll". TReadOnlyRichTextBox calls HideCaret; Mono's rich text box draws its
 * own caret, so this only lets the control's code run and reports success.
 */
int HideCaret(void *hwnd)
{
    (void)hwnd;
    return 1;
}
