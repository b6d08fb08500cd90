/*
 * Builds a flat grid mesh and keeps its vertex heights in step with a height field supplied by the
 * caller. The constructor sizes the grid with GridMath and allocates arrays. It then fills
 * positions, triangles, UVs, colors and tangents, uploads them, and keeps only the vertex and
 * normal arrays. Later, each UpdateMesh call made while IsDirty is set copies heights into those
 * arrays and re-uploads them. The copy goes through the native library when CanUseNative allows
 * it, and through managed loops otherwise. The field and the obstruction bytes both use the
 * row-major index z * grid.x + x.
 */
using UnityEngine;

namespace IxdaRen.DynamicWaterSystem {
    public class DynamicWaterMesh {
        private readonly Vector2Int _grid;
        private readonly float _nodeSize;
        private readonly Vector2 _size;
        private readonly IDynamicWaterSettings _settings;

        private readonly Mesh _mesh;
        private bool _isDirty;
        private MeshStruct _meshStruct;

        public DynamicWaterMesh(
            int resolution,
            Vector2 size,
            IDynamicWaterSettings settings,
            byte[] fieldObstruction = null) {
            // IsReady stays false until every array has been built and uploaded, and UpdateMesh
            // does nothing while it is false.
            IsReady = false;
            _settings = settings;
            _size = size;

            GridMath.CalculateGrid(resolution, size, out _grid, out _nodeSize);

            // A near-zero width or depth collapses the grid to one node, so the triangle array
            // gets (1 - 1) * (1 - 1) * 6 = 0 entries.
            if (_size.x < 0.00001f || _size.y < 0.00001f) {
                _grid = new Vector2Int(1, 1);
            }

            _mesh = new Mesh();
            _mesh.name = "DynamicWaterMesh";
            _mesh.MarkDynamic();

            // The order is required: CreateMeshGrid fills arrays that must already exist, and
            // AssignMesh uploads them and then drops all but vertices and normals.
            AllocateMeshArrays();
            CreateMeshGrid(fieldObstruction);
            AssignMesh();
            _mesh.RecalculateBounds();

            IsReady = true;
        }

        public bool IsDirty {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        public bool IsReady { get; private set; }
        public Mesh Mesh { get { return _mesh; } }

        /// <summary>
        /// Runs only when IsDirty was set and construction finished. Field and fieldObstruction
        /// must hold at least grid.x * grid.y entries in row-major order. A null fieldObstruction
        /// treats every node as unobstructed.
        /// </summary>
        public void UpdateMesh(float[] field, byte[] fieldObstruction) {
            if (!_isDirty || !IsReady) {
                return;
            }

            bool isNativeUsed = DynamicWaterNativeLibrary.CanUseNative;
            bool isFieldObstructionNull = fieldObstruction == null;
            bool calculateNormals = _settings.CalculateNormals;
            bool useFastNormals = _settings.UseFastNormals;

            // The native routine writes into the same Vertices and Normals arrays as the managed
            // branch, so the upload after this if/else serves both.
            if (isNativeUsed) {
                DynamicWaterNativeLibrary.UpdateMesh(
                    calculateNormals,
                    useFastNormals,
                    _nodeSize,
                    _grid.x,
                    _grid.y,
                    field,
                    fieldObstruction,
                    _meshStruct.Vertices,
                    _meshStruct.Normals
                );
            } else {
                Vector3 baseVector = Vector3.up;
                Vector3 normalVector = baseVector;
                float normalY = 2f * _nodeSize;
                // Without fast normals only the heights are copied here, and normals come from
                // RecalculateNormals after the upload when CalculateNormals is on.
                if (!useFastNormals) {
                    for (int k = 0; k < _grid.y; k++) {
                        int i = k * _grid.x;
                        for (int j = 0; j < _grid.x; j++) {
                            _meshStruct.Vertices[i].y = field[i];
                            i++;
                        }
                    }
                } else {
                    for (int z = 0; z < _grid.y; z++) {
                        int i = z * _grid.x;
                        for (int x = 0; x < _grid.x; x++) {
                            // Border nodes lack a neighbour on some side, so they and nodes whose
                            // obstruction byte is 0 get a straight-up normal.
                            if (x == 0 || z == 0 || x >= _grid.x - 1 || z >= _grid.y - 1 ||
                                (!isFieldObstructionNull && fieldObstruction[i] == 0)) {
                                normalVector = baseVector;
                            } else {
                                float fieldAbs = Mathf.Abs(field[i]);

                                // A node whose own height is within 0.0001 of zero also gets a
                                // straight-up normal, even if its neighbours differ.
                                if (fieldAbs > 0.0001f) {
                                    // This is a central difference across two node spacings. For
                                    // example, left 0.1, right -0.1, equal up and down neighbours
                                    // and _nodeSize 0.5 give (0.2, 1, 0) before normalizing.
                                    normalVector.x = field[i - 1] - field[i + 1];
                                    normalVector.z = field[i - _grid.x] - field[i + _grid.x];
                                    normalVector.y = normalY;

                                    float sqrMagnitude = normalVector.x * normalVector.x + normalVector.y * normalVector.y +
                                                         normalVector.z * normalVector.z;
                                    // These lines approximate the reciprocal square root of
                                    // sqrMagnitude by bit reinterpretation plus one Newton step,
                                    // so the multiplications below give a roughly unit-length
                                    // normal. For (0.2, 1, 0) that factor is about 0.98.
                                    FastFunctions.FloatIntUnion tmp;
                                    tmp.i = 0;
                                    tmp.f = sqrMagnitude;
                                    float xhalf = 0.5f * sqrMagnitude;
                                    tmp.i = 0x5f3759df - (tmp.i >> 1);
                                    sqrMagnitude = tmp.f * (1.5f - xhalf * tmp.f * tmp.f);

                                    normalVector.x *= sqrMagnitude;
                                    normalVector.y *= sqrMagnitude;
                                    normalVector.z *= sqrMagnitude;
                                } else {
                                    normalVector = baseVector;
                                }
                            }

                            _meshStruct.Normals[i] = normalVector;
                            _meshStruct.Vertices[i].y = field[i];
                            i++;
                        }
                    }
                }
            }

            // Vertices are re-uploaded on every update. Normals are uploaded from the array only
            // when fast normals were computed.
            _mesh.vertices = _meshStruct.Vertices;
            if (_settings.CalculateNormals) {
                if (_settings.UseFastNormals) {
                    _mesh.normals = _meshStruct.Normals;
                } else {
                    _mesh.RecalculateNormals();
                }
            }

            // The flag is cleared only after a full upload, so the caller must set IsDirty again
            // before the next change takes effect.
            _isDirty = false;
        }

        public void FreeMesh() {
            if (_mesh != null) {
                Object.DestroyImmediate(_mesh);
            }
        }

        /// <summary>
        /// Uploads every attribute once and then releases the arrays that UpdateMesh never
        /// rewrites. After this, CreateMeshGrid cannot run again without reallocating.
        /// </summary>
        private void AssignMesh() {
            _mesh.vertices = _meshStruct.Vertices;
            _mesh.normals = _meshStruct.Normals;
            if (_settings.SetTangents) {
                _mesh.tangents = _meshStruct.Tangents;
            }
            _mesh.uv = _meshStruct.UV;
            _mesh.colors32 = _meshStruct.Colors32;
            _mesh.triangles = _meshStruct.Triangles;
            _mesh.RecalculateBounds();

            _meshStruct.Tangents = null;
            _meshStruct.Triangles = null;
            _meshStruct.UV = null;
            _meshStruct.Colors32 = null;
        }

        private void CreateMeshGrid(byte[] fieldObstruction = null) {
            // The UV step per node is _nodeSize / size, so interior UVs rise linearly and the
            // clamped last row or column reaches 1.
            float textureScaleX = 1 / (_size.x / _nodeSize);
            float textureScaleY = 1 / (_size.y / _nodeSize);

            Vector3 normal = Vector3.up;
            Vector4 tangent = new Vector4(1, 0, 0, 1);
            // The red channel holds the obstruction byte when baking and 255 otherwise.
            // Obstruction 0 is marked by blue instead.
            Color32 colorWhite = new Color32(255, 0, 0, 0);
            Color32 colorBlue = new Color32(0, 0, 255, 0);

            bool setTangents = _settings.SetTangents;
            bool bakeObstructionData = _settings.MeshBakeObstructionData &&
                                          fieldObstruction != null;

            int i = 0;
            for (int z = 0; z < _grid.y; z++) {
                for (int x = 0; x < _grid.x; x++) {
                    int gridIndex = z * _grid.x + x;

                    _meshStruct.Vertices[gridIndex].x = x * _nodeSize;
                    _meshStruct.Vertices[gridIndex].y = 0;
                    _meshStruct.Vertices[gridIndex].z = z * _nodeSize;

                    // Create triangles
                    bool createTriangles = z < _grid.y - 1 && x < _grid.x - 1;
                    if (createTriangles) {
                        // Each quad below and to the right of a node becomes two triangles. For
                        // grid.x 5, the quad at node 0 gives (0, 5, 1) and (5, 6, 1).
                        _meshStruct.Triangles[i] = z * _grid.x + x;
                        _meshStruct.Triangles[i + 1] = (z + 1) * _grid.x + x;
                        _meshStruct.Triangles[i + 2] = z * _grid.x + x + 1;
                        _meshStruct.Triangles[i + 3] = (z + 1) * _grid.x + x;
                        _meshStruct.Triangles[i + 4] = (z + 1) * _grid.x + x + 1;
                        _meshStruct.Triangles[i + 5] = z * _grid.x + x + 1;

                        i += 6;
                    }

                    float u = textureScaleX;
                    float v = textureScaleY;
                    _meshStruct.UV[gridIndex].x = x * u;
                    _meshStruct.UV[gridIndex].y = z * v;

                    if (bakeObstructionData) {
                        colorWhite.r = fieldObstruction[gridIndex];
                        _meshStruct.Colors32[gridIndex] = fieldObstruction[gridIndex] != 0
                            ? colorWhite
                            : colorBlue;
                    } else {
                        _meshStruct.Colors32[gridIndex] = colorWhite;
                    }

                    _meshStruct.Normals[gridIndex] = normal;

                    if (setTangents) {
                        _meshStruct.Tangents[gridIndex] = tangent;
                    }

                    // Fix edges
                    if (x == _grid.x - 1) {
                        // This branch handles float overshoot. It pulls the last column back to
                        // _size.x and shifts its UV by the same fraction of a node.
                        if (_meshStruct.Vertices[gridIndex].x > _size.x) {
                            float multiplier = (_size.x - _meshStruct.Vertices[gridIndex].x) / _nodeSize;
                            _meshStruct.UV[gridIndex].x -= u * multiplier;
                            _meshStruct.Vertices[gridIndex].x = _size.x;
                        }
                        // This branch stretches a short last column out to the edge. For size.y 6
                        // and _nodeSize 2.5 (3 rows), the last z is 5, the multiplier is 1 / 2.5 =
                        // 0.4, UV 0.833 + 0.4167 * 0.4 becomes 1, and z becomes 6.
                        if (_size.x - _meshStruct.Vertices[gridIndex].x < _nodeSize) {
                            float multiplier = (_size.x - _meshStruct.Vertices[gridIndex].x) / _nodeSize;
                            _meshStruct.UV[gridIndex].x += u * multiplier;
                            _meshStruct.Vertices[gridIndex].x = _size.x;
                        }
                    }
                    if (z == _grid.y - 1) {
                        if (_meshStruct.Vertices[gridIndex].z > _size.y) {
                            float multiplier = (_size.y - _meshStruct.Vertices[gridIndex].z) / _nodeSize;
                            _meshStruct.UV[gridIndex].y -= v * multiplier;
                            _meshStruct.Vertices[gridIndex].z = _size.y;
                        }
                        if (_size.y - _meshStruct.Vertices[gridIndex].z < _nodeSize) {
                            float multiplier = (_size.y - _meshStruct.Vertices[gridIndex].z) / _nodeSize;
                            _meshStruct.UV[gridIndex].y += v * multiplier;
                            _meshStruct.Vertices[gridIndex].z = _size.y;
                        }
                    }
                }
            }
        }

        private void AllocateMeshArrays() {
            int gridSize = _grid.x * _grid.y;

            _meshStruct.Vertices = new Vector3[gridSize];
            _meshStruct.Normals = new Vector3[gridSize];
            if (_settings.SetTangents) {
                _meshStruct.Tangents = new Vector4[gridSize];
            }
            _meshStruct.Colors32 = new Color32[gridSize];
            _meshStruct.UV = new Vector2[gridSize];

            const int triangleIndexCount = 2 * 3;
            // There are two triangles of three indices for each of the (grid.x - 1) * (grid.y - 1)
            // quads.
            _meshStruct.Triangles = new int[(_grid.x - 1) * (_grid.y - 1) * triangleIndexCount];

            // Starting dirty makes the first UpdateMesh call after construction apply the field.
            _isDirty = true;
        }
    }
}
