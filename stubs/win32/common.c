/* Stand-in for Windows: shared helpers of the stand-in DLLs (see win32.h). */
#include "win32.h"
#include <fcntl.h>
#include <stdlib.h>
#include <stdio.h>
#include <string.h>
#include <dlfcn.h>
#include <unistd.h>

/* Under Mono a file handle that the framework's FileStream accepts must be one of Mono's own:
 * the file is opened through the runtime's System.IO.MonoIO, found with Mono's embedding API.
 * Elsewhere (no runtime in the process) the plain descriptor is the handle. */
typedef void *(*fn_p)();
static void *mono_call(const char *desc, void **args)
{
    fn_p corlib = (fn_p)dlsym(RTLD_DEFAULT, "mono_get_corlib");
    fn_p from_name = (fn_p)dlsym(RTLD_DEFAULT, "mono_class_from_name");
    fn_p desc_new = (fn_p)dlsym(RTLD_DEFAULT, "mono_method_desc_new");
    fn_p search = (fn_p)dlsym(RTLD_DEFAULT, "mono_method_desc_search_in_class");
    fn_p invoke = (fn_p)dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    void *klass, *method, *exc = NULL, *result;
    if (!corlib || !from_name || !desc_new || !search || !invoke) return NULL;
    klass = from_name(corlib(), "System.IO", "MonoIO");
    method = klass ? search(desc_new(desc, 1), klass) : NULL;
    if (!method) return NULL;
    result = invoke(method, NULL, args, &exc);
    return exc ? NULL : result;
}

static int mono_present(void)
{
    return dlsym(RTLD_DEFAULT, "mono_runtime_invoke") != NULL;
}

const char *stub_dir(void)
{
    const char *d = getenv("WIN32_STUB_DIR");
    return d && *d ? d : ".";
}

int stub_open_output(const char *name)
{
    char file[4096], clean[1024];
    size_t n = 0;
    /* Device prefixes such as \\.\ and \\?\ are dropped; path separators and colons become '_'. */
    if (!strncmp(name, "\\\\.\\", 4) || !strncmp(name, "\\\\?\\", 4))
        name += 4;
    for (; *name && n < sizeof clean - 1; name++)
        clean[n++] = (*name == '\\' || *name == '/' || *name == ':') ? '_' : *name;
    clean[n] = 0;
    snprintf(file, sizeof file, "%s/%s", stub_dir(), clean);
    if (mono_present()) {
        fn_p domain = (fn_p)dlsym(RTLD_DEFAULT, "mono_domain_get");
        fn_p string_new = (fn_p)dlsym(RTLD_DEFAULT, "mono_string_new");
        fn_p unbox = (fn_p)dlsym(RTLD_DEFAULT, "mono_object_unbox");
        /* FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite, FileOptions.None */
        int32_t mode = 4, access = 3, share = 3, options = 0, error = 0;
        void *args[] = { string_new(domain(), file), &mode, &access, &share, &options, &error };
        void *boxed = mono_call("System.IO.MonoIO:Open(string,System.IO.FileMode,System.IO.FileAccess,System.IO.FileShare,System.IO.FileOptions,System.IO.MonoIOError&)", args);
        intptr_t h = boxed ? *(intptr_t *)unbox(boxed) : -1;
        if (h == -1) return -1;
        lseek((int)h, 0, SEEK_END);
        return (int)h;
    }
    return open(file, O_RDWR | O_CREAT | O_APPEND, 0644);
}

int stub_close(int fd)
{
    if (mono_present()) {
        intptr_t h = fd;
        int32_t error = 0;
        void *args[] = { &h, &error };
        void *boxed = mono_call("System.IO.MonoIO:Close(intptr,System.IO.MonoIOError&)", args);
        return boxed && *(int8_t *)((fn_p)dlsym(RTLD_DEFAULT, "mono_object_unbox"))(boxed) ? 0 : -1;
    }
    return close(fd);
}

char *stub_narrow(const WCHAR *s)
{
    size_t n = 0, i = 0;
    char *out;
    while (s && s[n]) n++;
    out = malloc(n * 3 + 1);
    for (size_t k = 0; k < n; k++) {
        unsigned c = s[k];
        if (c < 0x80) out[i++] = (char)c;
        else if (c < 0x800) { out[i++] = 0xC0 | (c >> 6); out[i++] = 0x80 | (c & 0x3F); }
        else { out[i++] = 0xE0 | (c >> 12); out[i++] = 0x80 | ((c >> 6) & 0x3F); out[i++] = 0x80 | (c & 0x3F); }
    }
    out[i] = 0;
    return out;
}
