/*
 * Stands in for Intel MKL's service functions (mkl.h) that 004 calls: mkl_disable_fast_mm,
 * mkl_mem_stat, and mkl_malloc/mkl_free, which HugeMatrix allocates with. mkl_malloc and
 * mkl_free take their arguments by reference, as 004's declarations pass them. mkl_mem_stat
 * reports the bytes and buffers that mkl_malloc holds.
 */
#include <stdlib.h>
#include <stddef.h>

static long long allocated_bytes;
static int allocated_buffers;

/* There is no fast memory manager here to turn off; 1 tells that it is off. */
int mkl_disable_fast_mm(void)
{
    return 1;
}

/* Returns the bytes mkl_malloc holds and sets *buffers to the number of its live blocks. */
long long mkl_mem_stat(int *buffers)
{
    *buffers = __atomic_load_n(&allocated_buffers, __ATOMIC_SEQ_CST);
    return __atomic_load_n(&allocated_bytes, __ATOMIC_SEQ_CST);
}

/*
 * Returns a block of *size bytes aligned to *alignment (a power of two, at least 16; otherwise
 * 64), or NULL. The size and alignment sit in the 16 bytes before the block for mkl_free.
 */
void *mkl_malloc(const size_t *size, const int *alignment)
{
    size_t align = (*alignment >= 16 && (*alignment & (*alignment - 1)) == 0) ? (size_t)*alignment : 64;
    void *block;
    if (posix_memalign(&block, align, *size + align) != 0)
        return NULL;
    size_t *header = (size_t *)((char *)block + align) - 2;
    header[0] = *size;
    header[1] = align;
    __atomic_add_fetch(&allocated_bytes, (long long)*size, __ATOMIC_SEQ_CST);
    __atomic_add_fetch(&allocated_buffers, 1, __ATOMIC_SEQ_CST);
    return (char *)block + align;
}

/* Frees a block from mkl_malloc and clears the caller's pointer. */
void mkl_free(void **ptr)
{
    if (ptr == NULL || *ptr == NULL)
        return;
    size_t *header = (size_t *)*ptr - 2;
    __atomic_sub_fetch(&allocated_bytes, (long long)header[0], __ATOMIC_SEQ_CST);
    __atomic_sub_fetch(&allocated_buffers, 1, __ATOMIC_SEQ_CST);
    free((char *)*ptr - header[1]);
    *ptr = NULL;
}
