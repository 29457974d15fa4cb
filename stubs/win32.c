/*
 * Stand-in for the Windows API (user32, kernel32, comdlg32, shlwapi) that melravo calls, and for
 * the C runtime's rand and srand. Windows does not run here: melravo.dll.config maps those DLL
 * names, and msvcrt's rand and srand, to this library.
 * Only the functions melravo's code calls are here. What this OS can do is done for real
 * (SetCurrentDirectoryA changes the process's directory); window messages are printed to
 * stderr; MessageBoxA prints its caption and text and answers with its default button, as no
 * one is there to press one; the file dialogs take the file name a person would pick from the
 * MELRAVO_FILE_DIALOG environment variable, and answer cancelled where it is unset or empty.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>

int SendMessageA(void *hwnd, uint32_t msg, uint32_t wparam, int32_t lparam)
{
	fprintf(stderr, "SendMessageA(hwnd=%p, msg=0x%x, wParam=0x%x, lParam=0x%x)\n", hwnd, msg, wparam, lparam);
	return 0;
}

int SendMessageW(void *hwnd, uint32_t msg, uint32_t wparam, int32_t lparam)
{
	fprintf(stderr, "SendMessageW(hwnd=%p, msg=0x%x, wParam=0x%x, lParam=0x%x)\n", hwnd, msg, wparam, lparam);
	return 0;
}

int PostMessageA(void *hwnd, uint32_t msg, uint32_t wparam, int32_t lparam)
{
	fprintf(stderr, "PostMessageA(hwnd=%p, msg=0x%x, wParam=0x%x, lParam=0x%x)\n", hwnd, msg, wparam, lparam);
	return 1;
}

void PostQuitMessage(int code)
{
	fprintf(stderr, "PostQuitMessage(%d)\n", code);
}

/* The buttons that each MB_* button flag shows, as ID* values, in order; 0 ends a list. */
static const int buttons[7][4] = {
	{1}, {1, 2}, {3, 4, 5}, {6, 7, 2}, {6, 7}, {4, 2}, {2, 10, 11},
};

int MessageBoxA(void *hwnd, const char *text, const char *caption, uint32_t type)
{
	uint32_t set = type & 0xF, def = (type >> 8) & 0xF;
	int id;
	if (set > 6)
		set = 0;
	id = (def < 4 && buttons[set][def] != 0) ? buttons[set][def] : buttons[set][0];
	fprintf(stderr, "MessageBoxA(hwnd=%p, caption=\"%s\", text=\"%s\", type=0x%x) -> %d\n",
		hwnd, caption ? caption : "", text ? text : "", type, id);
	return id;
}

int SetCurrentDirectoryA(const char *path)
{
	return path != NULL && chdir(path) == 0;
}

/* tagOFNA (stubs/WindowsTypes.cs) up to the file name's buffer and its size. */
struct open_file_name {
	uint32_t lStructSize;
	void *hwndOwner, *hInstance;
	const char *lpstrFilter;
	char *lpstrCustomFilter;
	uint32_t nMaxCustFilter, nFilterIndex;
	char *lpstrFile;
	uint32_t nMaxFile;
};

static int file_dialog(const char *name, struct open_file_name *ofn)
{
	const char *answer = getenv("MELRAVO_FILE_DIALOG");
	if (answer == NULL || answer[0] == 0) {
		fprintf(stderr, "%s(%p) -> cancelled\n", name, (void *)ofn);
		return 0;
	}
	snprintf(ofn->lpstrFile, ofn->nMaxFile, "%s", answer);
	fprintf(stderr, "%s(%p) -> \"%s\"\n", name, (void *)ofn, ofn->lpstrFile);
	return 1;
}

int GetSaveFileNameA(struct open_file_name *ofn)
{
	return file_dialog("GetSaveFileNameA", ofn);
}

int GetOpenFileNameA(struct open_file_name *ofn)
{
	return file_dialog("GetOpenFileNameA", ofn);
}

/* The C runtime's rand and srand, with a state of their own and values 0 to 32767: the sample
 * generator of the C standard. Named apart so that they shadow nothing in libc. */
static unsigned long random_next = 1;

int msvcrt_rand(void)
{
	random_next = random_next * 1103515245 + 12345;
	return (unsigned int)(random_next / 65536) % 32768;
}

void msvcrt_srand(unsigned int seed)
{
	random_next = seed;
}
